/*
 * Windows Forms control that shows a cached bitmap stretched over its client area. While
 * DrawingCache is set, background erasing is skipped, so the image is painted with no clear step.
 * A client-size change invalidates the control, which redraws the stretch at the new size.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Dalverex.Forms
{
    public class GameView : Control
    {
        public Bitmap DrawingCache;
        private IContainer components;
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            if (DrawingCache == null)
                base.OnPaintBackground(pevent);
        }
        private void GameView_Paint(object sender, PaintEventArgs e)
        {
            // Width and height come from ClientSize, so the bitmap is scaled to fit rather than
            // clipped.
            if (DrawingCache != null)
                e.Graphics.DrawImage(DrawingCache, 0, 0, ClientSize.Width, ClientSize.Height);
        }
        private void GameView_ClientSizeChanged(object sender, EventArgs e)
        {
            Invalidate();
        }
        public GameView()
        {
            InitializeComponent();
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            SuspendLayout();
            // 
            // GameView
            // 
            Paint += GameView_Paint;
            ClientSizeChanged += GameView_ClientSizeChanged;
            ResumeLayout(false);
        }
    }
}
