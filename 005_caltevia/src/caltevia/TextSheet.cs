/*
 * Turns formatted strings into glyph records and draws them as one text layer. TextFormat holds
 * colour, size, position, continuation and wait settings, and TextSheet.Add copies them into a
 * StructuredString appended to a TextRecords list that the constructor shares with a RenderSet2D.
 * update() has the current GlyphCache rebuild that list once per invalidation, and draw() renders
 * the set. Changes to the record list take system.PresentSync, while glyph rebuilds, font swaps
 * and drawing take system.DrawSync. ResetTextForTotalWait uses per-character wait times to choose
 * how many characters of the records go to the vertex buffer.
 */
namespace caltevia
{

    [global::System.Serializable]
    public class MessageEntity
    {
    }

    [global::System.Serializable]
    public class LineFeed : global::caltevia.MessageEntity
    {
    }

    [global::System.Serializable]
    public class MessageToken : global::caltevia.MessageEntity
    {
        protected string text;

        protected global::caltevia.TextFormat format;
    }

    [global::System.Serializable]
    public class TextSheet : global::caltevia.LazyDrawable
    {
        /// <summary>
        /// Glyph cache read from system.Font; update() uses it to build glyphs for records, and
        /// OnChangeFont replaces it.
        /// </summary>
        protected global::Dalverex.Drawing.GlyphCache font;

        /// <summary>
        /// The constructor sets this render set to text mode with font and records; draw() renders
        /// whichever set RecordSet currently holds.
        /// </summary>
        protected global::Dalverex.Drawing.RenderSet2D textRS;

        public global::System.Collections.Generic.List<Dalverex.Drawing.StructuredString> Messages
        {
            get
            {
                return records.List;
            }
        }

        public global::Dalverex.Drawing.TextRecords records;

        protected dalverex.DrawableState drawableState;

        protected double scaling;

        /// <summary>
        /// True once update() has rebuilt records with the current font, and ShouldBeUpdated clears
        /// it. Add and Clear do not touch it, so new records reach the glyph cache only after
        /// ShouldBeUpdated has been called.
        /// </summary>
        protected bool Updated;

        public TextSheet(global::caltevia.CalteviaSystem system) : base(system)
        {
            this.textRS = new global::Dalverex.Drawing.RenderSet2D();
            this.records = new global::Dalverex.Drawing.TextRecords();
            this.drawableState = global::dalverex.DrawableState.Editable;
            this.scaling = 1;
            this.font = system.Font;
            {
                // The render set is set up under PresentSync, the lock that Add and Clear also
                // take when they touch records.
                lock (system.PresentSync)
                {
                    this.textRS.RenderMode = global::Dalverex.Drawing.RenderMode.Text;
                    this.textRS.GlyphCache = this.font;
                    this.textRS.TextRecords = this.records;
                }
            }
        }

        /// <summary>
        /// Re-reads system.Font, hands it to the render set and clears Updated, all under DrawSync
        /// so no draw or rebuild runs during the swap. The glyphs are rebuilt on the next update().
        /// </summary>
        public void OnChangeFont()
        {
            lock (system.DrawSync)
            {
                font = system.Font;
                this.textRS.GlyphCache = this.font;
                ShouldBeUpdated();
            }
        }

        public void Add(string text)
        {
            // Uses a default format after Init: white text, a footer brightened by 32 per channel
            // (white stays white), and Scaling of 40 divided by the configured system font size.
            Add(text, new global::caltevia.TextFormat().Init());
        }

        public void Add(string text, global::caltevia.TextFormat format)
        {
            global::caltevia.TextSheet self_ = this;
            // Each setting is copied into the new string now, so later changes to format do not
            // reach strings already added. FontHeight itself is not copied; it reaches the string
            // only through Scaling, which Init derives from it.
            global::Dalverex.Drawing.StructuredString s = new global::Dalverex.Drawing.StructuredString();
            s.Text = text;
            s.Color = format.TextColor;
            s.FooterColor = format.FooterColor;
            s.ShadowColor = format.ShadowColor;
            s.Point = format.Location;
            s.LineWidth = format.LineWidth;
            s.Speaking = format.Speaking;
            s.Scaling = format.Scaling;
            s.Offset = format.Offset;
            s.Continuation = format.Continuation;
            s.Wait = format.Wait;
            self_.Add(s);
        }

        public void Add(global::Dalverex.Drawing.StructuredString str)
        {
            // Appends under PresentSync; glyphs for the new record are built only when update()
            // next runs with Updated false.
            lock (system.PresentSync)
            {
                this.records.Add(str);
            }
        }

        public void Clear()
        {
            lock (system.PresentSync)
            {
                this.records.Clear();
            }
        }

        public void ShouldBeUpdated()
        {
            Updated = false;
        }

        /// <summary>
        /// Returns at once while Updated is true, so the glyph cache rebuilds the whole record list
        /// at most once per ShouldBeUpdated or OnChangeFont call.
        /// </summary>
        public override void update()
        {
            if ((Updated))
                return;
            lock (system.DrawSync)
            {
                font.UpdateString(this.records);
                Updated = true;
            }
        }

        public override void draw()
        {
            lock (system.DrawSync)
            {
                textRS.Draw();
            }
        }

        public override void next_status()
        {
        }

        public override void shutdown()
        {
        }

        /// <summary>
        /// Walks Chars4Waits in order and stops at the first entry whose Wait, scaled by 0.001,
        /// reaches total, or at the first entry when total is -1. It then resets the vertex buffer
        /// with indices 0 to Count-1 of that entry and returns true. Example: entries (Wait 500,
        /// Count 10) and (1500, 25) with total 1.0 give 0.5 &lt; 1.0, then 1.5 &gt;= 1.0, so
        /// indices 0..24 are passed and the result is true.
        /// </summary>
        public bool ResetTextForTotalWait(double total)
        {
            int i;
            bool Result;
            // A null records or Chars4Waits returns false and leaves the vertex buffer as it is.
            if ((((records == null) || (records.Chars4Waits == null))))
                Result = ((bool)(false));
            else
            {
                i = 0;
                foreach (global::Dalverex.Drawing.TextRecords.CharWait cw in records.Chars4Waits)
                {
                    i = cw.Count;
                    if (((total == -1) || ((cw.Wait * 0.001) >= total)))
                    {
                        lock (system.PresentSync)
                        {
                            // range(i) yields 0..i-1, so i indices are passed; the reset runs
                            // under PresentSync like other record changes.
                            records.VertexBufferEx.Reset(Boo.Lang.Builtins.array<int>(Boo.Lang.Builtins.range(i)));
                        }
                        Result = ((bool)(true));
                        return Result;
                    }
                }
                // No entry qualified, so this uses the Count of the final entry, or an empty index
                // array when the list has no entries.
                lock (system.PresentSync)
                {
                    records.VertexBufferEx.Reset(Boo.Lang.Builtins.array<int>(Boo.Lang.Builtins.range(i)));
                }
                Result = ((bool)(false));
            }
            return Result;
        }

        /// <summary>
        /// Replacing the render set makes draw() and later OnChangeFont calls use the new one. The
        /// text mode and records set in the constructor are not applied to it here.
        /// </summary>
        public global::Dalverex.Drawing.RenderSet2D RecordSet
        {
            get
            {
                return textRS;
            }
            set
            {
                textRS = value;
            }
        }

        public override dalverex.DrawableState State
        {
            get
            {
                return drawableState;
            }
            set
            {
                drawableState = value;
            }
        }

        public double Scaling
        {
            get
            {
                return scaling;
            }
            set
            {
                scaling = value;
            }
        }
    }

    /// <summary>
    /// Mutable set of per-string settings. MessageManager keeps a few instances and passes them
    /// again and again, so changing one affects every later Add that uses it.
    /// </summary>
    [global::System.Serializable]
    public class TextFormat
    {
        protected global::System.Drawing.Color color_;

        protected int height_;

        protected global::System.Drawing.Color footercolor_;

        protected global::System.Drawing.Color shadowcolor_;

        protected global::SlimDX.Vector2 location_;

        public global::SlimDX.Vector2 Location
        {
            get
            {
                return location_;
            }
            set
            {
                location_ = value;
            }
        }

        protected double linewidth_;

        protected bool speaking_;

        protected global::Dalverex.Drawing.ContinuationPositions continuation_;

        protected double scaling_;

        protected global::SlimDX.Vector2 offset_;

        protected int wait_;

        /// <summary>
        /// Defaults: white text, gray footer, black shadow at alpha 128, height 40, zero location
        /// and scaling 1. Line width, offset, wait, speaking and continuation keep their type
        /// defaults.
        /// </summary>
        public TextFormat()
        {
            color_ = System.Drawing.Color.White;
            footercolor_ = System.Drawing.Color.Gray;
            shadowcolor_ = System.Drawing.Color.FromArgb(128, System.Drawing.Color.Black);
            height_ = 40;
            location_ = default(SlimDX.Vector2);
            scaling_ = 1;
        }

        /// <summary>
        /// Overwrites FooterColor with TextColor brightened by 32 per channel, clamped to 255, with
        /// alpha kept. Sets Scaling to FontHeight over app.config.SystemFontSize. It returns this,
        /// so it can follow an object initializer and sees the values set there. Example: text
        /// (100, 240, 255) gives footer (132, 255, 255); FontHeight 24 with system size 48 gives
        /// 0.5, because the 1d factor stops the division from truncating to 0.
        /// </summary>
        public global::caltevia.TextFormat Init()
        {
            global::caltevia.TextFormat s = this;
            int offset = 32;
            int R = s.TextColor.R + offset;
            if ((R > 255))
                R = 255;
            int G = s.TextColor.G + offset;
            if ((G > 255))
                G = 255;
            int B = s.TextColor.B + offset;
            if ((B > 255))
                B = 255;
            s.FooterColor = System.Drawing.Color.FromArgb(s.TextColor.A, R, G, B);
            s.Scaling = 1d * s.FontHeight / app.config.SystemFontSize;
            return this;
        }

        /// <summary>
        /// Copies every setting into a new instance without calling Init, so footer colour and
        /// Scaling are carried over unchanged rather than recomputed.
        /// </summary>
        public global::caltevia.TextFormat Clone()
        {
            global::caltevia.TextFormat z = this;
            global::caltevia.TextFormat tf = new global::caltevia.TextFormat();
            tf.TextColor = z.TextColor;
            tf.FooterColor = z.FooterColor;
            tf.ShadowColor = z.ShadowColor;
            tf.FontHeight = z.FontHeight;
            tf.Location = z.Location;
            tf.LineWidth = z.LineWidth;
            tf.Speaking = z.Speaking;
            tf.Scaling = z.Scaling;
            tf.Offset = z.Offset;
            tf.Wait = z.Wait;
            tf.Continuation = z.Continuation;
            return tf;
        }

        public System.Drawing.Color TextColor
        {
            get
            {
                return color_;
            }
            set
            {
                color_ = value;
            }
        }

        public System.Drawing.Color FooterColor
        {
            get
            {
                return footercolor_;
            }
            set
            {
                footercolor_ = value;
            }
        }

        public System.Drawing.Color ShadowColor
        {
            get
            {
                return shadowcolor_;
            }
            set
            {
                shadowcolor_ = value;
            }
        }

        public int FontHeight
        {
            get
            {
                return height_;
            }
            set
            {
                height_ = value;
            }
        }

        public double LineWidth
        {
            get
            {
                return linewidth_;
            }
            set
            {
                linewidth_ = value;
            }
        }

        public bool Speaking
        {
            get
            {
                return speaking_;
            }
            set
            {
                speaking_ = value;
            }
        }

        public double Scaling
        {
            get
            {
                return scaling_;
            }
            set
            {
                scaling_ = value;
            }
        }

        public SlimDX.Vector2 Offset
        {
            get
            {
                return offset_;
            }
            set
            {
                offset_ = value;
            }
        }

        public global::Dalverex.Drawing.ContinuationPositions Continuation
        {
            get
            {
                return continuation_;
            }
            set
            {
                continuation_ = value;
            }
        }

        public int Wait
        {
            get
            {
                return wait_;
            }
            set
            {
                wait_ = value;
            }
        }
    }
}
