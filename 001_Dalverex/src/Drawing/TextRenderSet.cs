/*
 * Draws a string through a sprite-based font instead of the base vertex buffer, with an optional
 * shadow or outline in ShadowColor. DrawInternal builds a sprite transform that letterboxes the
 * base screen size into the current viewport. DrawString then draws any outline copies before the
 * main text, so the main text sits on top. Positions are multiplied by FontEx.Enlargement when
 * drawn and the sprite transform divides it out, so callers work in base units. Of the base
 * transform, only Location is used here.
 */
using SlimDX.Direct3D9;
using SlimDX;
using System.Drawing;

namespace Dalverex.Drawing
{
    public class TextRenderSet : RenderSet
    {
        public FontEx FontEx { get; set; }
        public string Text { get; set; }
        public System.Drawing.Color Color { get; set; }
        public TextRenderMode Mode { get; set; }
        public System.Drawing.Color ShadowColor { get; set; }
        public double Thickness { get; set; }

        /// <summary>
        /// Color is not set here, so it starts as default(Color), whose alpha is 0.
        /// </summary>
        public TextRenderSet() : base()
        {
            Text = "";
            Mode = TextRenderMode.Normal;
            ShadowColor = System.Drawing.Color.Black;
            Thickness = 1;
        }

        public void CheckIt()
        {
        }

        protected override void DrawInternal()
        {
            var scale = (float)FontEx.Enlargement;

            // 描画目標のビューポート取得
            var viewport = Game.Device.Viewport;

            // 画面の大きさ比較
            var baseSize = new Vector2(Game.Core.Window.BaseSize.Width, Game.Core.Window.BaseSize.Height);

            // 縮小率
            var aspectRatio = (float)viewport.Width / viewport.Height;
            var baseaspectRatio = baseSize.X / baseSize.Y;

            float render_scale;
            float x_offset = 0, y_offset = 0;
            // For a 1280x720 viewport and a 640x480 base, the aspect is 1.78 > 1.33. So
            // render_scale = 720/480 = 1.5 and x_offset = (1280-960)/2 = 160.
            if (aspectRatio > baseaspectRatio)
            {
                // 縦に余白を作る
                render_scale = viewport.Height / baseSize.Y;
                x_offset = (viewport.Width - viewport.Height * baseaspectRatio) / 2;
            }
            else
            {
                // 横に余白を作る
                render_scale = viewport.Width / baseSize.X;
                y_offset = (viewport.Height - viewport.Width / baseaspectRatio) / 2;
            }

            // In row-vector layout, M11 and M22 scale while M41 and M42 translate. Dividing by the
            // enlargement undoes the multiplication in DrawString.
            var spriteMatrix = new Matrix
            {
              M11 = render_scale / scale,
              M22 = render_scale / scale,
              M33 = 1f,
              M41 = x_offset,
              M42 = y_offset,
              M44 = 1
            };

            FontEx.Sprite.Transform = spriteMatrix;

            FontEx.Sprite.Begin(SlimDX.Direct3D9.SpriteFlags.AlphaBlend);

            DrawString(Location.X, Location.Y);

            FontEx.Sprite.End();
        }

        private void DrawString(double x, double y)
        {
            double scale = FontEx.Enlargement;


            // Normal matches no case and draws only the main text below.
            switch (this.Mode)
            {
                case TextRenderMode.Shadow:
                    FontEx.Font.DrawString(FontEx.Sprite, Text, (int)((x + Thickness) * scale), (int)((y + Thickness) * scale), 
                                           ShadowColor);
                    break;

                case TextRenderMode.Sac:

                    // Diagonal copies sit half of Thickness off on each axis. With Thickness 2,
                    // the outline reaches 2 units along the axes and 1 along each diagonal axis.
                    double sX = 0.5 * Thickness;
                    FontEx.Font.DrawString(FontEx.Sprite, Text, (int)((x    ) * scale)    , (int)((y - Thickness) * scale), ShadowColor);
                    FontEx.Font.DrawString(FontEx.Sprite, Text, (int)((x - Thickness) * scale), (int)((y    ) * scale)    , ShadowColor);
                    FontEx.Font.DrawString(FontEx.Sprite, Text, (int)((x    ) * scale)    , (int)((y + Thickness) * scale), ShadowColor);
                    FontEx.Font.DrawString(FontEx.Sprite, Text, (int)((x + Thickness) * scale), (int)((y    ) * scale)    , ShadowColor);

                    FontEx.Font.DrawString(FontEx.Sprite, Text, (int)((x - sX) * scale), (int)((y - sX) * scale), ShadowColor);
                    FontEx.Font.DrawString(FontEx.Sprite, Text, (int)((x - sX) * scale), (int)((y + sX) * scale), ShadowColor);
                    FontEx.Font.DrawString(FontEx.Sprite, Text, (int)((x + sX) * scale), (int)((y - sX) * scale), ShadowColor);
                    FontEx.Font.DrawString(FontEx.Sprite, Text, (int)((x + sX) * scale), (int)((y + sX) * scale), ShadowColor);
                    break;

                case TextRenderMode.SacLite:
                    FontEx.Font.DrawString(FontEx.Sprite, Text, (int)(x * scale), (int)((y - Thickness) * scale), ShadowColor);
                    FontEx.Font.DrawString(FontEx.Sprite, Text, (int)((x - Thickness) * scale), (int)(y * scale), ShadowColor);
                    FontEx.Font.DrawString(FontEx.Sprite, Text, (int)(x * scale), (int)((y + Thickness) * scale), ShadowColor);
                    FontEx.Font.DrawString(FontEx.Sprite, Text, (int)((x + Thickness) * scale), (int)(y * scale), ShadowColor);
                    break;
            }

            // Drawn last so it covers any shadow or outline copies.
            FontEx.Font.DrawString(FontEx.Sprite, Text, (int)(x * scale), (int)(y * scale), Color);
        }

        public System.Drawing.Size MeasureString()
        {
            return MeasureString(Text);
        }

        public System.Drawing.Size MeasureString(string text)
        {
            // The result is truncated to whole base units: at enlargement 2, both 50 and 51 pixels
            // give 25.
            var framesize = FontEx.Font.MeasureString(FontEx.Sprite, text, DrawTextFormat.None);
            return new Size((int)(framesize.Width / FontEx.Enlargement),
                            (int)(framesize.Height / FontEx.Enlargement));
        }
    }
}
