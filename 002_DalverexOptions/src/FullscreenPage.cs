/*
 * Loads the game window options from Config.Current into the page's controls and writes them back.
 * LoadContent fills the fullscreen resolution list from the Direct3D 9 adapter modes, selects
 * entries that match the configuration and syncs enable states. UnloadContent copies the control
 * states back into Config.Current, so LoadContent must run first to fill sizeList. The width and
 * height spinners are kept at the game window's aspect ratio by two handlers that share the
 * cancelChanging flag, and the preset list uses the same flag to write exact sizes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using Dalverex.Rendering;
using SlimDX.Direct3D9;
using Dalverex.Forms;

namespace Dalverex.Options
{
    /// <summary>
    /// <para>フルスクリーンに関するオプションタブコントロールです。</para>
    /// <para>フルスクリーン関係だけで済まない箇所も出てきてしまいましたが・・。</para>
    /// </summary>
    public partial class FullscreenPage : UserControl
    {
        /// <summary>
        /// Pairs a display mode's resolution with the text shown for it in lbxFullscreenSize.
        /// </summary>
        private struct FullscreenSize
        {
            public Size Size;
            public string Label;
        }

        /// <summary>
        /// Filled by InitFullscreenResolutions in the same order as lbxFullscreenSize's items, so
        /// UnloadContent can index it directly with the list box's SelectedIndex.
        /// </summary>
        List<FullscreenSize> sizeList = new List<FullscreenSize>();

        /// <summary>
        /// Presets in the same order as the first items of lbxWindowedSize; the index equal to
        /// Count (7) is the trailing custom size item.
        /// </summary>
        List<Size> WindowSizeList;

        public FullscreenPage()
        {
            InitializeComponent();

            this.WindowSizeList = new List<Size>()
            {
                 new Size(640, 480),
                 new Size(800, 600),
                 new Size(960, 720),
                 new Size(1000, 750),
                 new Size(1200, 900),
                 new Size(1400, 1050),
                 new Size(1600, 1200)
            };
        }


        public void LoadContent()
        {
            InitFullscreenResolutions();

            cbxTopMost.Checked = Config.Current.TopMost;
            cbxFixedWindow.Checked = Config.Current.FixedWindow;

            switch (Config.Current.ViewMode)
            {
                case WindowViewMode.Windowed:
                    rdbViewWindowed.Checked = true;
                    break;
                case WindowViewMode.Fullscreen:
                    rdbViewFullscreen.Checked = true;
                    break;
                case WindowViewMode.Maximized:
                    rdbViewMaximized.Checked = true;
                    break;
            }

            // Maps each preset size to its list index; Add throws if two presets are equal.
            Dictionary<Size, int> d = new Dictionary<Size, int>();
            foreach (Size size in WindowSizeList)
            {
                d.Add(size, d.Count);
            }

            if (d.ContainsKey(Config.Current.WindowedSize))
            {
                lbxWindowedSize.SelectedIndex = d[Config.Current.WindowedSize];
            }
            else
            {
                // Count selects the custom size item, which follows the presets.
                lbxWindowedSize.SelectedIndex = WindowSizeList.Count; //カスタムサイズの時
            }

            // NumericUpDown throws if the configured size lies outside 640–1600 by 480–1200. When
            // a value changes, the snapping handlers run: setting the width recomputes the height,
            // and then setting the height recomputes the width, so the height decides the final
            // pair.
            nudWindowedWidth.Value = Config.Current.WindowedSize.Width;
            nudWindowedHeight.Value = Config.Current.WindowedSize.Height;

            // In borderless fullscreen the whole window group is disabled, as label2 tells the
            // user.
            if (Game.Core != null)
            {
                if (Game.Core.Window.FullScreenWindowState == FullScreenWindowState.BorderlessFullscreen)
                {
                    gbxGameWindow.Enabled = false;
                }
            }

            if (Config.Current.ResizeOnFullscreen)
            {
                rdbFullscreenResize.Checked = true;
            }
            else
            {
                rdbFullscreenNoresize.Checked = true;
            }

            // Called directly because setting Checked on an already checked button raises no
            // CheckedChanged, which would leave the resolution list's enable state stale.
            rdbFullscreenNoresize_CheckedChanged(this, EventArgs.Empty);

            cbxHidedFrame.Checked = Config.Current.HidedFrame;
        }


        /// <summary>
        /// If no view radio button is checked, ViewMode keeps its previous value.
        /// </summary>
        public void UnloadContent()
        {
            if (this.rdbViewWindowed.Checked)
                Config.Current.ViewMode = WindowViewMode.Windowed;

            if (this.rdbViewFullscreen.Checked)
                Config.Current.ViewMode = WindowViewMode.Fullscreen;

            if (this.rdbViewMaximized.Checked)
                Config.Current.ViewMode = WindowViewMode.Maximized;

            // SelectedIndex is -1 when no enumerated mode matched the configured size, and
            // FullscreenSize is then left unchanged.
            if (lbxFullscreenSize.SelectedIndex >= 0)
                Config.Current.FullscreenSize = sizeList[lbxFullscreenSize.SelectedIndex].Size;

            Config.Current.TopMost = cbxTopMost.Checked;
            Config.Current.FixedWindow = cbxFixedWindow.Checked;

            Config.Current.WindowedSize = new Size((int)nudWindowedWidth.Value, (int)nudWindowedHeight.Value);

            Config.Current.ResizeOnFullscreen = rdbFullscreenResize.Checked;

            Config.Current.HidedFrame = cbxHidedFrame.Checked;
        }

        /// <summary>
        /// Enumerates X8R8G8B8 modes on the running game's adapter, or on adapter 0 when no game
        /// exists, and keeps one entry per resolution.
        /// </summary>
        private void InitFullscreenResolutions()
        {
            Format displayFormat = Format.X8R8G8B8;
            Direct3D direct3D = GraphicsDeviceManager2.Direct3D9Object;
            int adapterOrdinal = Game.Core != null ? Game.Core.GraphicsDeviceManager.CurrentSettings.AdapterOrdinal : 0;
            int modeCount = direct3D.GetAdapterModeCount(adapterOrdinal, displayFormat);

            // Starts at 0×0, so the first mode is always added.
            FullscreenSize current = new FullscreenSize();
            int defaultIndex = -1;
            sizeList.Clear();

            for (int i = 0; i < modeCount; ++i)
            {
                var mode = direct3D.EnumerateAdapterModes(adapterOrdinal, displayFormat, i);

                // Only consecutive duplicates are skipped: 800×600@60, 800×600@75, 1024×768@60
                // gives two entries.
                if (current.Size.Width == mode.Width && current.Size.Height == mode.Height)
                    continue;

                FullscreenSize size = new FullscreenSize()
                {
                    Size = new Size(mode.Width, mode.Height),
                    Label = string.Format(" {0} x {1}", mode.Width, mode.Height)
                };

                // Remembers where the configured size lands; it stays -1 when nothing matches, and
                // the list is left unselected.
                if (Config.Current.FullscreenSize == size.Size)
                    defaultIndex = sizeList.Count;

                sizeList.Add(size);
                current = size;
            }

            lbxFullscreenSize.Items.Clear();

            foreach (var s in sizeList)
            {
                lbxFullscreenSize.Items.Add(s.Label);
            }

            lbxFullscreenSize.SelectedIndex = defaultIndex;
        }

        /// <summary>
        /// Shared by both radio buttons: the resolution list is enabled only when resizing on
        /// fullscreen is chosen.
        /// </summary>
        private void rdbFullscreenNoresize_CheckedChanged(object sender, EventArgs e)
        {
            if (rdbFullscreenNoresize.Checked)
            {
                lbxFullscreenSize.Enabled = false;
                lblResolution.Enabled = false;
            }
            else
            {
                lbxFullscreenSize.Enabled = true;
                lblResolution.Enabled = true;
            }
        }

        /// <summary>
        /// Does nothing when no game is running.
        /// </summary>
        private void btnToFullscreen_Click(object sender, EventArgs e)
        {
            if (Game.Core != null)
            {
                Game.Core.Window.Windowed2Fullscreen();
            }
        }

        private void btnDescription_Click(object sender, EventArgs e)
        {
            var f = new ResolutionForm();
            f.ShowDialog();
            f.Dispose();
        }


        /// <summary>
        /// Stops each ValueChanged handler from re-entering when it writes the other spinner, and
        /// lets preset selection write values without snapping.
        /// </summary>
        bool cancelChanging = false;
        private void nudWindowedWidth_ValueChanged(object sender, EventArgs e)
        {
            if (this.cancelChanging)
                return;

            cancelChanging = true;

            Size size = new Size(4, 3);

            if (Game.Core != null)
            {
                size = Game.Core.Window.Aspect;
            }

            // Rounds the width up to a multiple of the aspect width, then derives the height
            // exactly: at 4:3, 802 becomes 804 and the height becomes 804*3/4 = 603.
            nudWindowedWidth.Value = ((int)nudWindowedWidth.Value + size.Width - 1) / size.Width * size.Width;
            nudWindowedHeight.Value = nudWindowedWidth.Value * size.Height / size.Width;

            cancelChanging = false;
        }

        private void nudWindowedHeight_ValueChanged(object sender, EventArgs e)
        {
            if (this.cancelChanging)
                return;

            cancelChanging = true;

            Size size = new Size(4, 3);

            if (Game.Core != null)
            {
                size = Game.Core.Window.Aspect;
            }

            // Same rounding driven by the height: at 4:3, 601 becomes 603 and the width becomes
            // 603*4/3 = 804.
            nudWindowedHeight.Value = ((int)nudWindowedHeight.Value + size.Height - 1) / size.Height * size.Height;
            nudWindowedWidth.Value = nudWindowedHeight.Value * size.Width / size.Height;

            cancelChanging = false;
        }

        private void lbxWindowedSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            var index = lbxWindowedSize.SelectedIndex;

            // Choosing the custom size keeps the current spinner values.
            if (index >= WindowSizeList.Count)   //カスタムサイズが最後に来てる
                return;

            // Raised so the preset pair is written as is, without aspect snapping.
            cancelChanging = true;
            nudWindowedWidth.Value = WindowSizeList[index].Width;
            nudWindowedHeight.Value = WindowSizeList[index].Height;
            cancelChanging = false;
        }
    }
}
