/*
 * Wraps one of two kinds of render set behind a single 2D sprite interface: a RenderSetFixed for
 * the Blt and BltText modes, and a plain RenderSet with the mask shader for BltMask. Setting
 * RenderMode swaps the wrapped set when the kind must change and keeps the replaced one in
 * renderSet_sheltered. Position, scale, opacity and the other drawing properties forward to
 * whichever set is current when they are called. Textures are tracked twice, in the public list
 * and in the set's name-keyed dictionary, and AddTexture and ClearTexture update both. All
 * instances share one Render2DShared, which creates the three effects and forwards LoadContent and
 * UnloadContent to the effects' reset and lost-device calls.
 */
namespace Dalverex.Drawing
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using SlimDX;
    using SlimDX.Direct3D9;

    public class RenderSet2D : ICloneable
    {
        /// <summary>
        /// Initialized with the type's static fields, so Game.Device must exist before the first
        /// RenderSet2D is created; every instance reads its effects from this one object.
        /// </summary>
        private static Render2DShared Render2DShared = new Render2DShared();

        /// <summary>
        /// The set that Draw renders and that the forwarding properties read and write; it starts
        /// as a fixed set and is replaced by the RenderMode setter.
        /// </summary>
        private RenderSet RenderSet = new RenderSetFixed();

        /// <summary>
        /// 待避所
        /// </summary>
        private RenderSet renderSet_sheltered = null;

        /// <summary>
        /// Last mode the setter accepted; it stays unchanged when the setter throws.
        /// </summary>
        private RenderMode _renderMode;

        /// <summary>
        /// Kept here because a plain RenderSet holds the blend only as a technique index.
        /// </summary>
        private BlendState _blendState;

        //**********************************************************************

        /// <summary>
        /// テクスチャ解放時
        /// </summary>
        public static event EventHandler TextureReleased;

        public RenderMode RenderMode
        {
            get { return _renderMode; }
            set
            {
                // Assigning the current mode again does nothing, so the set is not replaced twice.
                if (_renderMode == value) return;

                // Null when the current set is the plain RenderSet used for BltMask.
                RenderSetFixed fixedRenderset = this.RenderSet as RenderSetFixed;
                switch (value)
                {
                    case RenderMode.Blt:
                        if (fixedRenderset != null)
                        {
                            fixedRenderset.RenderMode = value;
                        }
                        else
                        {
                            // The new fixed set starts from its own defaults; the replaced set's
                            // textures and vertex buffer are not copied into it here.
                            this.renderSet_sheltered = this.RenderSet;
                            fixedRenderset = new RenderSetFixed();
                            fixedRenderset.RenderMode = value;
                            this.RenderSet = fixedRenderset;
                        }
                        // Blt always gets the standard shader, even when the fixed set is reused
                        // from another mode.
                        this.RenderSet.Effect = Render2DShared.BltShader;
                        break;

                    case RenderMode.BltMask:
                        if (this.RenderSet is RenderSetFixed)
                        {
                            // The previous set is sheltered and its textures and vertex buffer are
                            // carried over; position, scale, opacity and blend technique are not,
                            // so set them again after switching to BltMask.
                            var renderset = new RenderSet();
                            // A new dictionary holding the same texture objects, so later
                            // AddTexture calls on this wrapper no longer change the sheltered set.
                            renderset.Textures = new Dictionary<string, TextureEx>(this.RenderSet.Textures);
                            renderset.VertexBufferEx = this.RenderSet.VertexBufferEx;
                            this.renderSet_sheltered = this.RenderSet;
                            this.RenderSet = renderset;
                            this.RenderSet.Effect = Render2DShared.MaskShader;
                        }
                        else if (fixedRenderset != null)
                        {
                            fixedRenderset.RenderMode = value;
                        }
                        else
                        {
                            this.renderSet_sheltered = this.RenderSet;
                            fixedRenderset = new RenderSetFixed();
                            fixedRenderset.RenderMode = value;
                            this.RenderSet = fixedRenderset;
                        }
                        break;

                    // Unlike Blt, no effect is assigned here, so the fixed set keeps whatever
                    // Effect it already had.
                    case RenderMode.BltText:
                        if (fixedRenderset != null)
                        {
                            fixedRenderset.RenderMode = value;
                        }
                        else
                        {
                            this.renderSet_sheltered = this.RenderSet;
                            fixedRenderset = new RenderSetFixed();
                            fixedRenderset.RenderMode = value;
                            this.RenderSet = fixedRenderset;
                        }
                        break;

                    default:
                        // Any other mode throws before _renderMode changes, leaving the current
                        // set in place.
                        throw new NotImplementedException("指定されたRenderModeに対する動作が定義されていません");
                }
                this._renderMode = value;
            }
        }

        public BlendState BlendState
        {
            get { return _blendState; }
            set
            {
                var fixedRenderset = this.RenderSet as RenderSetFixed;
                if (fixedRenderset != null)
                {
                    fixedRenderset.BlendState = value;
                }
                else
                {
                    // The enum's numeric value is used directly as the technique index of the
                    // current effect.
                    this.RenderSet.Technique = (int)value;
                }
                // Stored even though it is not reapplied when RenderMode later swaps the set.
                this._blendState = value;
            }
        }

        public List<TextureEx> Textures { get; set; }

        public VertexBufferEx VertexBufferEx
        {
            get { return this.RenderSet.VertexBufferEx; }
            set { this.RenderSet.VertexBufferEx = value; }
        }

        public Vector2 Center
        {
            get { return this.RenderSet.Center; }
            set { this.RenderSet.Center = value; }
        }

        public double Scaling
        {
            get { return this.RenderSet.Scaling; }
            set { this.RenderSet.Scaling = value; }
        }

        public double Opacity
        {
            get { return this.RenderSet.Opacity; }
            set { this.RenderSet.Opacity = value; }
        }

        public Vector2 Location
        {
            get { return this.RenderSet.Location; }
            set { this.RenderSet.Location = value; }
        }

        public double Rotation
        {
            get { return this.RenderSet.Rotation; }
            set { this.RenderSet.Rotation = value; }
        }

        /// <summary>
        /// Returns the current set's dictionary, so a reference taken before a RenderMode change
        /// still points to the replaced set; Vector4 behaves the same way.
        /// </summary>
        public Dictionary<string, double> Values
        {
            get { return this.RenderSet.Values; }
        }

        public Dictionary<string, Vector4> Vector4
        {
            get { return this.RenderSet.Vector4; }
        }

        public TextureEx RenderTarget
        {
            get { return this.RenderSet.RenderTarget; }
            set { this.RenderSet.RenderTarget = value; }
        }

        public GlyphCache GlyphCache
        {
            get
            {
                // Only a fixed set has a glyph cache; in BltMask the getter returns null and the
                // setter drops the value.
                var fixedRenderset = this.RenderSet as RenderSetFixed;
                if (fixedRenderset != null)
                {
                    return fixedRenderset.GlyphCache;
                }
                return null;
            }
            set
            {
                var fixedRenderset = this.RenderSet as RenderSetFixed;
                if (fixedRenderset != null)
                {
                    fixedRenderset.GlyphCache = value;
                }
            }
        }

        public TextRecords TextRecords
        {
            get
            {
                // As with GlyphCache, text records exist only on a fixed set.
                var fixedRenderset = this.RenderSet as RenderSetFixed;
                if (fixedRenderset != null)
                {
                    return fixedRenderset.TextRecords;
                }
                return null;
            }
            set
            {
                var fixedRenderset = this.RenderSet as RenderSetFixed;
                if (fixedRenderset != null)
                {
                    fixedRenderset.TextRecords = value;
                }
            }
        }

        //**********************************************************************

        public RenderSet2D()
        {
            // The list must exist before AddTexture adds to it.
            this.Textures = new List<TextureEx>();
            // If Blt equals the default value of _renderMode, the setter call below returns early,
            // so the standard shader is set here as well.
            this.RenderSet.Effect = Render2DShared.BltShader;
            this.RenderMode = Drawing.RenderMode.Blt;
        }

        /// <summary>
        /// テクスチャを追加
        /// </summary>
        /// <param name="texture">テクスチャ</param>
        public void AddTexture(TextureEx texture)
        {
            this.Textures.Add(texture);
            // The key uses the dictionary's count before adding, so textures are named g_texture0,
            // g_texture1, g_texture2 in order; a key already present makes Dictionary.Add throw.
            if (this.RenderSet.Textures.Count == 0)
            {
                this.RenderSet.Textures.Add("g_texture0", texture);
            }
            else
            {
                var key = string.Format("g_texture{0}", this.RenderSet.Textures.Count);
                this.RenderSet.Textures.Add(key, texture);
            }
        }

        /// <summary>
        /// テクスチャを削除
        /// </summary>
        public void ClearTexture()
        {
            // The dictionary is emptied first, and the release events then go out for the textures
            // in the list.
            this.RenderSet.Textures.Clear();
            foreach (var texture in this.Textures)
            {
                // ここで廃棄API
                if (TextureReleased != null)
                {
                    // The texture itself is the sender; because the event is static, its handlers
                    // hear about textures from all instances.
                    TextureReleased(texture, EventArgs.Empty);
                }
            }
            this.Textures.Clear();
        }

        public void Draw()
        {
            // Locking Game.Device keeps this draw from running at the same time as other code that
            // locks the same device object.
            lock (Game.Device)
            {
                RenderSet.Draw();
            }
        }

        /// <summary>
        /// インスタンスをコピー
        /// </summary>
        /// <returns>コピーしたインスタンス</returns>
        public Object Clone()
        {
            // MemberwiseClone shares renderSet_sheltered and the shared shaders with the original;
            // the RenderSet, with its vertex buffer, is copied so changes on the copy stay there.
            var clonedone = this.MemberwiseClone() as RenderSet2D;
            // A shallow copy: both instances list the same TextureEx objects, so ClearTexture on
            // one raises TextureReleased for textures the other still holds.
            clonedone.Textures = new List<TextureEx>(this.Textures);
            clonedone.RenderSet = Drawing.RenderSet.Clone(this.RenderSet);
            return clonedone;
        }

        /// <summary>
        /// インスタンスをコピー
        /// </summary>
        /// <param name="one">該当のインスタンス</param>
        /// <returns>コピーしたインスタンス</returns>
        public static RenderSet2D Clone(RenderSet2D one)
        {
            // Throws NullReferenceException when one is null.
            return one.Clone() as RenderSet2D;
        }
    }

    /// <summary>
    /// ２Ｄ描画共有情報
    /// </summary>
    class Render2DShared : Dalverex.Collections.ManagedResource
    {
        /// <summary>
        /// シェーダー・標準
        /// </summary>
        public Effect BltShader { get; set; }

        /// <summary>
        /// シェーダー・マスク
        /// </summary>
        public Effect MaskShader { get; set; }

        /// <summary>
        /// シェーダー・縁取りテキスト
        /// </summary>
        public Effect TextShader { get; set; }

        public Render2DShared()
        {
            // Each effect is built from shader data embedded in the assembly resources.
            this.BltShader = Effect.FromMemory(Game.Device, Dalverex.Properties.Resources.shader_blt, ShaderFlags.None);
            this.MaskShader = Effect.FromMemory(Game.Device, Dalverex.Properties.Resources.shader_mask, ShaderFlags.None);
            this.TextShader = Effect.FromMemory(Game.Device, Dalverex.Properties.Resources.shader_text, ShaderFlags.None);

            // This registration is undone by SafeRemove in Dispose.
            Game.Core.Resources.Add(this);
        }

        // オーバーライド ////////////////////////////////////////////////////////////

        /// <summary>
        /// ●リソースを読み込みます。
        /// </summary>
        public override void LoadContent()
        {
            // OnResetDevice restores the effect's device-dependent state after a Direct3D9 device
            // reset; the null checks skip effects that Dispose has already released.
            if (this.BltShader != null) this.BltShader.OnResetDevice();
            if (this.MaskShader != null) this.MaskShader.OnResetDevice();
            if (this.TextShader != null) this.TextShader.OnResetDevice();
        }

        /// <summary>
        /// ●リソースを解放します。
        /// </summary>
        public override void UnloadContent()
        {
            // OnLostDevice releases the device-dependent state that OnResetDevice later recreates,
            // and has to run before the device is reset.
            if (this.BltShader != null) this.BltShader.OnLostDevice();
            if (this.MaskShader != null) this.MaskShader.OnLostDevice();
            if (this.TextShader != null) this.TextShader.OnLostDevice();
        }

        /// <summary>
        /// リソースを破棄します。
        /// </summary>
        public override void Dispose()
        {
            if (this.BltShader != null)
            {
                this.BltShader.Dispose();
                // Nulling the property lets LoadContent and UnloadContent skip this effect if they
                // run after disposal, and makes a second Dispose skip it here.
                this.BltShader = null;
            }
            if (this.MaskShader != null)
            {
                this.MaskShader.Dispose();
                this.MaskShader = null;
            }
            if (this.TextShader != null)
            {
                this.TextShader.Dispose();
                this.TextShader = null;
            }

            Game.Core.Resources.SafeRemove(this);

            // Base cleanup runs last, after the effects are released and the object is removed
            // from Game.Core.Resources.
            base.Dispose();
        }
    }
}
