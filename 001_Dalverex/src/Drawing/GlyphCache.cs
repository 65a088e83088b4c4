using System;
using System.Collections.Generic;
using Dalverex.Collections;
using System.Drawing;
using System.Text;
using SlimDX;
namespace Dalverex.Drawing
{
    public class GlyphCache : ManagedResource
    {
        private GlyphBuilder builder;
        /// <summary>
        /// Slot grid of the cache texture: capacity is Width * Height glyphs, and a slot index maps
        /// to column index % Width and row index / Width.
        /// </summary>
        private Size BlockCount;
        public TextureEx CacheTexture { get; private set; }

        public Size Size { get; private set; }

        public Size BlockOfSize { get; private set; }

        /// <summary>
        /// periodMap is sorted by ascending register id, so the first key is the least recently
        /// used glyph; 0 is returned when the cache is empty.
        /// </summary>
        public long Oldest { get { foreach(var id in periodMap.Keys) return id;return 0; } }
        /// <summary>
        /// Running counter used as the register id for every glyph use; each caller passes its
        /// value and then increments it, so ids stay unique as periodMap keys.
        /// </summary>
        public long RegisteredCount { get; private set; }

        private Dictionary<char, GlyphInfo> glyphMap = new Dictionary<char, GlyphInfo>();
        /// <summary>
        /// Holds one entry per cached glyph, keyed by its latest register id; UpdateGlyph moves a
        /// glyph's entry whenever it is used, so eviction can take the first key.
        /// </summary>
        private SortedDictionary<long, GlyphInfo> periodMap = new SortedDictionary<long, GlyphInfo>();

        /// <summary>
        /// Copies the builder's texture and grid dimensions, then adds itself to
        /// Game.Core.Resources, which Dispose undoes.
        /// </summary>
        public GlyphCache(string fontname)
        {
            builder = new GlyphBuilder(fontname);
            CacheTexture = builder.CacheTexture;
            this.Size = builder.Size;
            this.BlockOfSize = builder.BlockOfSize;
            this.BlockCount = builder.BlockCount;
            Game.Core.Resources.Add(this);
        }

        public DateTime CompileString(TextRecords text)
        {
            return UpdateString(text);
        }

        /// <summary>
        /// Returns default(DateTime) for a null record or any exception; the lock serialises
        /// concurrent updates of the same record.
        /// </summary>
        public DateTime UpdateString(TextRecords record)
        {
            if (record == null) return new DateTime();
            try
            {
                lock (record)
                {
                    return UpdateStringImp(record);
                }
            }
            catch (Exception ex)
            {
                Trace.Error(ex.ToString());
            }

            return new DateTime();
        }

        /// <summary>
        /// Characters that should not start a line; the wrapping check below keeps one of them on
        /// the current line instead of breaking before it.
        /// </summary>
        private string LineHeadList="、。ゃゅょっャュョッ！？」』），．・：；｝〕］】!?%)]},.:;";

        /// <summary>
        /// Runs two passes: the first registers every non-whitespace character under one shared
        /// time stamp, so the layout pass can index glyphMap directly; the second lays out quads
        /// and replaces the record's buffer. If the record has more distinct characters than cache
        /// slots, earlier ones are evicted, the later lookup throws, and the catch returns
        /// default(DateTime).
        /// </summary>
        public DateTime UpdateStringImp(TextRecords record)
        {
            // Tracks the character being laid out so the catch can log it.
            var ch = 'a';
            try
            {
                var time = DateTime.Now;

                foreach (var structured in record.List)
                {
                    int i = 0;
                    foreach (var c in structured.Text)
                    {
                        if (c != '\n' && c != '\t' && c != ' ' && c != '　')
                        {
                            if (i >= structured.Text.Length)
                                break;
                            // A character repeated in this pass is refreshed only once, because
                            // UpdateGlyph returns early when the time stamp matches, but the
                            // counter still advances.
                            UpdateGlyph(c, time, RegisteredCount);
                            RegisteredCount++;
                            i++;
                        }
                    }
                }

                var primitives = new List<RectanglePrimitiveF>();
                int wait = 0;
                var renderedText = new StringBuilder();
                var wList = new List<TextRecords.CharWait>();
                record.RenderedText = null;
                record.Chars4Waits = null;
                bool headOfLine = true;
                var firstHead = true;
                // rhead is where the previous segment ended and lhead is where the one before it
                // ended; both are shifted after each segment.
                var rhead =new Vector2();
                var lhead =new Vector2();

                foreach (var structured in record.List)
                {
                    double scaling = structured.Scaling;
                    if (firstHead)
                    {
                        rhead = lhead = structured.Point;
                        firstHead = false;
                    }

                    var head = structured.Point;
                    // Without a continuation the segment starts at its own Point. Ruby starts one
                    // scaled line above the previous end: with Size.Height 32 and Scaling 0.5, Y
                    // moves up by 16.
                    switch (structured.Continuation)
                    {
                        case ContinuationPositions.Continued:
                            head = rhead;
                            break;
                        case ContinuationPositions.Redo:
                            head = lhead;
                            break;
                        case ContinuationPositions.Ruby:
                            head = rhead;
                            head.Y -=(float)(Size.Height*scaling);
                            break;
                    }


                    // Speaking segments indent every new line by the scaled width of their first
                    // character, which must be a cached, non-whitespace character.
                    float speakingWidth = structured.Speaking && structured.Text.Length > 0 ? (float)(scaling * glyphMap[structured.Text[0]].Size.Width) : 0;

                    for (int i = 0; i < structured.Text.Length; i++)
                    {
                        var c = structured.Text[i];
                        var deltaX = 0f;
                        ch = c;
                        switch (c)
                        {
                            // Returns to the segment's left edge plus indent and moves down one
                            // scaled line plus Offset.Y; continue skips the width check.
                            case '\n':
                                head = new Vector2(structured.Point.X + speakingWidth,
                                    (float)(head.Y + scaling * Size.Height)+structured.Offset.Y);
                                headOfLine = true;
                                continue;
                            // Spacing uses the cell height as its unit: with Size.Height 24,
                            // Scaling 1 and Offset.X 0, a full-width space advances 24, a space 12
                            // and a tab 96.
                            case '　':
                                deltaX = (float)(scaling * Size.Height) + structured.Offset.X;
                                break;
                            case ' ':
                                deltaX = (float)(0.5 * scaling * Size.Height) + structured.Offset.X;
                                break;
                            case '\t':
                                deltaX = (float)(4 * scaling * Size.Height) + structured.Offset.X;
                                break;
                            default:
                                var glyph = glyphMap[c];
                                AddGlyphPrimitive(glyph, primitives, structured, head);
                                deltaX = (float)(scaling * glyph.Size.Width) + structured.Offset.X;
                                renderedText.Append(c);
                                // Each drawn character records the wait accumulated before it and
                                // the primitive count after its quads. With Wait 3 the waits run
                                // 0, 3, 6.
                                wList.Add(new TextRecords.CharWait { Wait = wait,Count=primitives.Count});
                                wait += structured.Wait;
                                break;
                        }
                        // The check uses head.X before this character's advance, so the character
                        // that crosses LineWidth is still placed and the break comes after it. A
                        // LineWidth of 0 or less disables wrapping.
                        if (structured.LineWidth > 0 && structured.LineWidth < head.X - structured.Point.X)
                        {
                            // headOfLine stays true until one break is deferred. On the first
                            // overflow, if the next character is in LineHeadList or this is the
                            // last character, the line continues once. The next overflow always
                            // breaks.
                            if(!headOfLine||(i<structured.Text.Length-1&&LineHeadList.IndexOf(structured.Text[i+1])==-1))
                            {
                                head = new Vector2(structured.Point.X + speakingWidth,
                                    (float)(head.Y + scaling * Size.Height)+structured.Offset.Y);
                                headOfLine = true;
                            }
                            else
                            {
                                head.X += deltaX;
                                headOfLine  = false;
                            }
                        }
                        else
                        {
                            head.X += deltaX;
                        }
                    }
                    lhead = rhead;
                    rhead = head;
                }

                // With no quads the previous buffer is kept, but RenderedText and Chars4Waits stay
                // null from the reset above. The old buffer is disposed before it is replaced.
                if (primitives.Count > 0)
                {
                    if(record.VertexBufferEx!=null)
                        record.VertexBufferEx.Dispose();
                    record.VertexBufferEx = new VertexBufferEx(primitives.ToArray());
                    record.CompiledTime = time;
                    record.RenderedText = renderedText.ToString();
                    record.Chars4Waits = wList.ToArray();
                }
            }
            catch (Exception ex)
            {
                Trace.Error(ex.ToString());
                Trace.Error("|{0}|",ch);
                return new DateTime();
            }
            return DateTime.Now;
        }

        /// <summary>
        /// Every quad covers the full scaled block and is placed at the scaled glyph offset. Edge
        /// mode adds eight ShadowColor copies, shifted 1 pixel along the axes and 0.5 diagonally,
        /// and Shadow mode adds one at (+0.5, +0.5). These pixel shifts are not scaled. Two
        /// identical main quads follow, so a glyph yields 10, 3 or 2 quads.
        /// </summary>
        private void AddGlyphPrimitive(GlyphInfo glyph, List<RectanglePrimitiveF> primitives, StructuredString structured, Vector2 ptdst)
        {
            var scaling = structured.Scaling;
            var uvRect = CacheTexture.ToTexturePart(glyph.UV, glyph.UVSize);
            var sizeGlyph = new Vector2((float)(scaling * BlockOfSize.Width),
                (float)(scaling * BlockOfSize.Height));
            var pt = new Vector2(ptdst.X + (float)scaling * glyph.Offset.X, ptdst.Y + (float)scaling * glyph.Offset.Y);
            float df = 1;
            float inclineDf = df / 2;

            if (structured.Mode == TextRenderMode.Edge)
            {
                primitives.Add(new RectanglePrimitiveF(uvRect, new Vector2(pt.X - df, pt.Y), sizeGlyph, structured.ShadowColor));
                primitives.Add(new RectanglePrimitiveF(uvRect, new Vector2(pt.X + df, pt.Y), sizeGlyph, structured.ShadowColor));
                primitives.Add(new RectanglePrimitiveF(uvRect, new Vector2(pt.X, pt.Y - df), sizeGlyph, structured.ShadowColor));
                primitives.Add(new RectanglePrimitiveF(uvRect, new Vector2(pt.X, pt.Y + df), sizeGlyph, structured.ShadowColor));
                primitives.Add(new RectanglePrimitiveF(uvRect, new Vector2(pt.X - inclineDf, pt.Y - inclineDf), sizeGlyph, structured.ShadowColor));
                primitives.Add(new RectanglePrimitiveF(uvRect, new Vector2(pt.X - inclineDf, pt.Y + inclineDf), sizeGlyph, structured.ShadowColor));
                primitives.Add(new RectanglePrimitiveF(uvRect, new Vector2(pt.X + inclineDf, pt.Y - inclineDf), sizeGlyph, structured.ShadowColor));
                primitives.Add(new RectanglePrimitiveF(uvRect, new Vector2(pt.X + inclineDf, pt.Y + inclineDf), sizeGlyph, structured.ShadowColor));
            }

            if (structured.Mode == TextRenderMode.Shadow)
            {
                primitives.Add(new RectanglePrimitiveF(uvRect, new Vector2(pt.X + inclineDf, pt.Y + inclineDf), sizeGlyph, structured.ShadowColor));
            }

            primitives.Add(new RectanglePrimitiveF(uvRect, pt, sizeGlyph, new[] { structured.Color, structured.Color, structured.FooterColor, structured.FooterColor }));
            primitives.Add(new RectanglePrimitiveF(uvRect, pt, sizeGlyph, new[] { structured.Color, structured.Color, structured.FooterColor, structured.FooterColor }));
        }

        /// <summary>
        /// A glyph already stamped with this time is returned as is. A cached glyph with an older
        /// stamp gets its periodMap entry moved to the new id. A missing glyph takes the next free
        /// slot or, when the grid is full, the slot of the least recently used glyph.
        /// </summary>
        private GlyphInfo UpdateGlyph(char ch, DateTime time, long registerID)
        {
            GlyphInfo glyph;
            if (glyphMap.ContainsKey(ch))
            {
                glyph = glyphMap[ch];
                if (glyph.Registered == time)
                    return glyph;
                periodMap.Remove(glyph.RegisterId);
                glyph.Registered = time;
                glyph.RegisterId = registerID;
            }
            else
            {
                var index = glyphMap.Count;
                var alreadyRegistered = false;
                if (glyphMap.Count >= BlockCount.Width * BlockCount.Height)
                {
                    // Only the first key is taken, and the break comes before the enumerator
                    // advances, so removing entries during the loop does not invalidate it.
                    foreach (var key in periodMap.Keys)
                    {
                        var old = periodMap[key];
                        periodMap.Remove(old.RegisterId);
                        glyphMap.Remove(old.Code);
                        index = old.Index;
                        alreadyRegistered = true;
                        break;
                    }
                }
                // Slot index to pixel corner. With index 5, BlockCount.Width 4 and 32x32 blocks,
                // this is column 1, row 1, giving (32, 32).
                var pt = new Point((index % BlockCount.Width) * BlockOfSize.Width, (index / BlockCount.Width) * BlockOfSize.Height);
                {
                    // UV origin is the slot corner shifted 2 pixels up and left, normalised by
                    // texture size. A corner of (32, 32) in a 256-wide texture gives x = 30/256.
                    float x = 1f * (pt.X - 2) / CacheTexture.Size.Width;
                    float y = 1f * (pt.Y - 2) / CacheTexture.Size.Height;
                    float w = 1f * BlockOfSize.Width / CacheTexture.Size.Width;
                    float h = 1f * BlockOfSize.Height / CacheTexture.Size.Height;

                    glyph = new GlyphInfo
                    {
                        Code = ch,
                        Registered = time,
                        HalfSize = false,
                        Index = index,
                        UV = new Vector2(x, y),
                        UVSize = new Vector2(w, h),
                        BasePosOfCache = pt,
                        RegisterId = registerID
                    };
                    // Size and Offset are not set in the initializer above; they are read later
                    // from the glyph that BuildCharGlyph receives by ref. alreadyRegistered tells
                    // it the slot held another glyph.
                    builder.BuildCharGlyph(ref glyph, ch, pt, alreadyRegistered);
                    CacheTexture.Updated = true;
                }
                if (glyphMap.ContainsKey(ch))
                {
                    glyphMap.Remove(ch);
                }
                glyphMap.Add(ch, glyph);
            }
            // Every path that reaches here files the glyph under the new id; the early return
            // above skips this.
            periodMap.Add(registerID, glyph);

            return glyph;
        }

        /// <summary>
        /// Unlike layout, this registers every character, including whitespace, and may evict
        /// glyphs. The width is the sum of unscaled glyph widths and the height is the largest:
        /// widths 10 and 12 with heights 24 and 20 give 22 x 24.
        /// </summary>
        public Size MeasureString(string text)
        {
            var time = DateTime.Now;
            var size = new Size();
            foreach (var ch in text)
            {
                GlyphInfo glyph = UpdateGlyph(ch, time, RegisteredCount);
                RegisteredCount++;
                size = new Size(size.Width + glyph.Size.Width, size.Height < glyph.Size.Height ? glyph.Size.Height : size.Height);
            }
            return size;
        }

        /// <summary>
        /// Only the maps are emptied; texture pixels and RegisteredCount are kept, and new glyphs
        /// reuse slots from index 0.
        /// </summary>
        public void  Clear()
        {
            glyphMap.Clear();
            periodMap.Clear();
        }

        public override void Dispose()
        {

            // CacheTexture is the builder's texture taken in the constructor, so it is disposed
            // here before the builder itself.
            if (CacheTexture!=null && !CacheTexture.Disposed)
                CacheTexture.Dispose();
            CacheTexture = null;
            if (builder != null && !builder.Disposed)
                builder.Dispose();
            builder = null;
            Game.Core.Resources.SafeRemove(this);
            base.Dispose();
        }
    }

    /// <summary>
    /// One text segment with its own origin, style, wrap limit and per-character wait, laid out in
    /// list order by UpdateStringImp.
    /// </summary>
    public class StructuredString
    {
        public Vector2 Point;
        public string Text;
        public int Length;
        public TextRenderMode Mode;
        public Color Color;
        public Color ShadowColor;
        public Color FooterColor;
        /// <summary>
        /// X is added to every horizontal advance and Y to every line break.
        /// </summary>
        public Vector2 Offset;
        public double Thickness;
        public double Scaling;
        public bool Speaking;
        public double LineWidth;
        public ContinuationPositions Continuation;
        /// <summary>
        /// Added to the running wait after each drawn character.
        /// </summary>
        public int Wait;
    }
}
