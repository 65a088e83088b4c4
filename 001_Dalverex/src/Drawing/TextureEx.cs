/*
 * Wraps a Direct3D 9 texture together with the sizes, format and pool it was made with. Each
 * instance is registered with Game.Core.Resources so the resource manager can unload, reload and
 * dispose it. The static factories build three kinds: render targets in the default pool, plain
 * textures in the configured pool, and image textures whose pixels are kept in a system-memory
 * copy. Size is the allocated texture size and SizeImage is the image area inside it; TexturePart
 * objects describe a region as UV fractions of Size. UnloadContent can drop the device texture,
 * and LoadContent(true) rebuilds it, from SystemMemory for images or empty for render targets.
 */
using System;
using System.Collections.Generic;

using SlimDX.Direct3D9;

using Surface = SlimDX.Direct3D9.Surface;
using Point = System.Drawing.Point;
using Size = System.Drawing.Size;
using Rectangle = System.Drawing.Rectangle;
using Format = SlimDX.Direct3D9.Format;
using Dalverex.FileFormat;
using System.IO;
using Dalverex.Collections;
using System.Drawing.Imaging;

namespace Dalverex.Drawing
{
  /// <summary>
  /// </summary>
  public partial class TextureEx: ManagedResource
	{
    #region Member
    /// <summary>
    /// 基本テクスチャ
    /// </summary>
    public Texture Texture { get; private set; }

	  /// <summary>
		/// システムメモリ上の原本
		/// </summary>
    public Texture SystemMemory{get; private set;}

		#endregion

    #region Size関連
    /// <summary>
    /// Allocated texture dimensions. They can exceed SizeImage when TexturePow2 changes them, and
    /// ToTexturePart divides by them to get UV ratios.
    /// </summary>
    public Size Size { get; private set; }

		/// <summary>
		/// 原本D3DSURFACE_DESCと同じ敵解釈
		/// </summary>
    public Size SizeImage { get; private set; }
		#endregion

    #region 同じようなプロパティ
    /// <summary>
    /// Only the RenderTarget factory sets this. It makes LoadContent rebuild an empty render target
    /// and lets UnloadContent release the device texture.
    /// </summary>
    public bool IsRenderTarget { get; private set; }

    #endregion



    #region テクスチャ他情報
    public Format Format { get; private set; }
    public Pool Pool { get; private set; }
    #endregion

    #region UserUnload
    /// <summary>
    /// Mip level count used when LoadContent re-creates the device texture. Only the RenderTarget
    /// factory sets it, so other instances keep 0.
    /// </summary>
    int LevelCount;
    bool UserUnloaded = false;
    #endregion

    /// <summary>
    /// このテクスチャから切り出されたスプライト
    /// </summary>
    public List<TexturePart> Children
    {
      get; set;
    }

    /// <summary>
    /// DirectXにMipMapの自動生成をしてもらう
    /// デフォルトでfalse（デフォルトはtrue）
    /// </summary>
    public bool AutoGenerateMipMap { get; private set; }

    /// <summary>
    /// OnLostDevice時に再構成するかどうかのフラグ
    /// もうちょっとよいアルゴリズムで囲えるが、めんどくさいので
    /// Textureを描画のために使用するたびにこのフラグをTrueにすることにする
    /// </summary>
    public bool Updated { get; set; }

    /// <summary>
    /// 
    /// </summary>
    public Surface Surface { get; private set; }

    #region Constructor
    /// <summary>
    /// 普通に作る
    /// </summary>
    /// <param name="tex"></param>
    /// <param name="size"></param>
    /// <param name="format"></param>
    /// <param name="pool"></param>
    public TextureEx(Texture tex, Size size, Format format, Pool pool)
      : this(tex, size, size, format, pool)
    {

    }

    public TextureEx(Texture tex, Size size, Size sizeImage, Format format, Pool pool)
		{
      Children = new List<TexturePart>();

      Texture = tex;
      Size = size;
      Format = format;
      Pool = pool;
      SizeImage = sizeImage;

      Updated = true;
    }

    #endregion

    #region Create Functions
    /// <summary>
      /// RenderTarget用のテクスチャを作る
      /// DEFAULTにすると、DrawprimitivePowerがエラーを返す
      /// MANAGED⇒失敗
      /// SYSTEMMEMORY⇒Lock出来ない
      /// SCRATCH⇒Lockしてもありえん値が帰ってくる
      /// </summary>
      /// <returns></returns>
    public static TextureEx RenderTarget()
    {
      // Sized to the game area, with one level and A8R8G8B8.
      return RenderTarget(Game.Core.Window.GameSize);
    }

    public static TextureEx RenderTarget(Size size)
    {
      return RenderTarget(size, 1, Format.A8R8G8B8);
    }

    public Texture RenderStencil { get; set; }
      /// <summary>
      /// 最終手段
      /// </summary>
      /// <param name="sizeImage"></param>
      /// <param name="levelCount"></param>
      /// <param name="format"></param>
      /// <returns></returns>
    public static TextureEx RenderTarget (Size sizeImage, int levelCount, Format format)
    {
      // Creation runs under the device lock, as it does in the other factories.
      lock (Game.Device)
      {
        // With TexturePow2, each dimension goes through Utilities.GetLeastBinarySize; otherwise
        // the requested size is used as it is.
        Size size = Config.Base.TexturePow2 ? 
          new Size(Utilities.GetLeastBinarySize(sizeImage.Width), Utilities.GetLeastBinarySize(sizeImage.Height)) :
          sizeImage;

        Texture tex;

        // On a Direct3D error, the resource manager is asked to UserUnload its resources and
        // creation is retried once. A second failure goes to the caller.
        try
        {
          tex = new Texture(Game.Device, size.Width, size.Height, levelCount, Usage.RenderTarget, format, Pool.Default);
        }
        catch (Direct3D9Exception)
        {
          Trace.Info("RenderTargetの確保中にメモリがいっぱいになったのでクリアする");
          Game.Core.Resources.UserUnload();

          tex = new Texture(Game.Device, size.Width, size.Height, levelCount, Usage.RenderTarget, format, Pool.Default);
        }

        // The initializer runs after the constructor. SizeImage therefore replaces the allocated
        // size the constructor stored, and LevelCount is kept for later reloads.
        var texture = new TextureEx(tex, size, format, Pool.Default) { 
          LevelCount = levelCount,
          IsRenderTarget = true,
          SizeImage = sizeImage,
					RenderStencil = null
        };

        Game.Core.Resources.Add(texture);
        texture.AutoGenerateMipMap = false;

        return texture;
      }
    }

    public static TextureEx Plane(Size size)
    {
      return Plane(size, Format.A8R8G8B8);
    }

    /// <summary>
    /// プレーンのテクスチャを作る
    /// ただし詳細な設定をするので失敗する場合
    /// 通常テクスチャの構造が使われる
    /// </summary>
    public static TextureEx Plane(Size size, Format format)
    {
      lock (Game.Device)
      {
        // CheckRequirements may adjust width, height and format to what the device supports. The
        // device texture uses those adjusted values, while the wrapper records the requested size
        // and format.
        var req = Texture.CheckRequirements(Game.Device, size.Width, size.Height, 0, Usage.Dynamic, format, Config.Base.PoolForManaged);

        // Dynamic usage is dropped for the managed pool, because Direct3D 9 does not allow dynamic
        // textures there.
        Usage usage = Config.Base.PoolForManaged == Pool.Managed ? Usage.None : Usage.Dynamic;
        if (Config.Base.AutoGeneratedMipMap)
          usage |= Usage.AutoGenerateMipMap;

        // A level count of 0 asks for a full mip chain.
        Texture tex = new Texture(Game.Device, req.Width, req.Height, 0, usage, req.Format, Config.Base.PoolForManaged);

        var texture = new TextureEx(tex, size, format, Config.Base.PoolForManaged)
        {
          AutoGenerateMipMap = false
        };

        Game.Core.Resources.Add(texture);
        return texture;
      }
    }

    public static TextureEx FromFile(string path)
    {
      return FromFile(path, Format.A8R8G8B8);
    }

    /// <summary>
    /// デフォルトの設定で作る
    /// OnPaletteCopy以外で保存したPNGは半透明が使いものにならないので未対応
    /// </summary>
    /// <param name="stream"></param>
    public static TextureEx FromStream(Stream stream)
    {
      lock (Game.Device)
      {
        var format = Format.A8R8G8B8;

        // Only the image header is read here; the stream is read again below for the pixels.
        var image_info = ImageInformation.FromStream(stream, true);
        var size = new Size (image_info.Width, image_info.Height);

        Size textureSize;
        textureSize = Config.Base.TexturePow2 ?
          new Size(Utilities.GetLeastBinarySize(image_info.Width), Utilities.GetLeastBinarySize(image_info.Height)):
          size;

        bool allocateMip = false;
        // texture stays null, so the wrapper starts with no device texture and the UpdateTexture
        // step below is skipped. The device copy is made from SystemMemory when LoadContent(true)
        // runs.
        Texture texture = null;
        int MipLevels = 1;

        var stopwatch = new StopwatchEx();
        stopwatch.Start();
        // タイムを短くするためないをしているか
        if (Config.Base.AutoGeneratedMipMap)
        {
          MipLevels = 1;
          allocateMip = true;
        }

        stopwatch.Stop();
        Console.WriteLine(stopwatch.ToString());
        // テクスチャ生成
        TextureEx bmpTex = new TextureEx(texture, textureSize, format, Pool.Default) { SizeImage = size, AutoGenerateMipMap = allocateMip };

        // Formats other than PNG go through Texture.FromStream into a system-memory texture of
        // textureSize. PNGs are decoded by Png.FromStream straight into its locked top level.
        if (image_info.ImageFileFormat != ImageFileFormat.Png)
        {
          bmpTex.SystemMemory = Texture.FromStream(Game.Device, stream, textureSize.Width, textureSize.Height, MipLevels, Usage.None, format,
            Pool.SystemMemory, Filter.None, Filter.Box, 0);
        }
        else
        {
          // ロックして描く
          bmpTex.SystemMemory = new Texture(Game.Device, textureSize.Width, textureSize.Height, MipLevels, Usage.None, format, Pool.SystemMemory);
          DataRectangle rect = bmpTex.SystemMemory.LockRectangle(0, LockFlags.Discard);

          // The pitch is passed so each decoded row starts at the texture's row stride rather than
          // at the image width.
          Png.FromStream(stream, rect.Data.DataPointer, rect.Pitch);

          bmpTex.SystemMemory.UnlockRectangle(0);
        }

        if (texture != null)
        {
          Game.Device.UpdateTexture(bmpTex.SystemMemory, bmpTex.Texture);
        }

        Game.Core.Resources.Add(bmpTex);

        return bmpTex;
      }
    }
    #endregion
  
    #region TexturePart
    /// <summary>
    /// テクスチャ全体を表す部品を作る
    /// </summary>
    /// <returns></returns>
    public TexturePart ToTexturePart()
    {
      Size imageSize;
      // A zero SizeImage width falls back to the full texture size. For a 600x400 image in a
      // 1024x512 texture, UVSize is (0.5859375, 0.78125), so drawing covers only the image area.
      imageSize = SizeImage.Width == 0 ? Size : SizeImage;

      var part = new TexturePart()
      {
        TextureEx = this,
        UV = new SlimDX.Vector2(0, 0),
        UVSize = new SlimDX.Vector2(((float)(imageSize.Width) / Size.Width), ((float)(imageSize.Height) / Size.Height)),
        Size = Size,
        SizeImage = imageSize
      };

      return part;
    }

    /// <summary>
    /// point is a cell index in a grid of size-sized cells, not a pixel position. With point (2,1),
    /// size 32x32 and a 256x128 texture, UV is (0.25, 0.25) and UVSize is (0.125, 0.25).
    /// </summary>
    public TexturePart ToTexturePart(Point point, Size size)
    {
      var part = new TexturePart()
      {
        TextureEx = this,
        UV = new SlimDX.Vector2((float)point.X * size.Width / Size.Width, (float)point.Y * size.Height / Size.Height),
        UVSize = new SlimDX.Vector2((float)size.Width / Size.Width, (float)size.Height / Size.Height),
        Size = Size,
        SizeImage = SizeImage
      };

      return part;
    }

    /// <summary>
    /// Uses the given UV values directly, with no conversion from pixels.
    /// </summary>
    public TexturePart ToTexturePart(SlimDX.Vector2 UV, SlimDX.Vector2 UVSize)
    {
      var part = new TexturePart()
      {
        TextureEx = this,
        UV = UV,
        UVSize = UVSize,
        Size = Size,
        SizeImage = SizeImage
      };

      return part;
    }
    #endregion

    #region SetMethod
    public Surface GetSurfaceLevel (int level)
    {
      if (Texture == null) return null;

      // The first surface fetched is cached and returned on later calls, whatever level is asked
      // for. UnloadContent and Dispose release it.
      if (Surface != null) return Surface;

      Surface = Texture.GetSurfaceLevel(level);
      return Surface;
    }

    #endregion

    #region LoadContent UnloadContent

    /// <summary>
    /// The resource manager's calls pass false and so never rebuild anything; only UserReload
    /// rebuilds the device texture.
    /// </summary>
    public override void LoadContent()
    {
      LoadContent(false);
    }

    public void LoadContent(bool byuser)
    {
      if (!byuser) return;
      // An existing device texture is left as it is.
      if (Texture != null) return;

      if (IsRenderTarget)
      {
        if (Texture != null)
        {
          throw new DalverexException("開放されていないテクスチャを再度確保しようとしています");
        }

        Trace.Verbose("Texture.Reload!!!");

        // Render targets are re-created from the current GameView size passed through
        // GetLeastBinarySize, not from the size first requested. Size is updated to match, while
        // SizeImage keeps its old value.
        var size = Utilities.GetLeastBinarySize(Game.Core.GameView.Size);

        Texture = new Texture(Game.Device, size.Width, size.Height, LevelCount, Usage.RenderTarget, Format, Pool);
        Size = size;
      }
      else
      {
        // Image textures are rebuilt from their system-memory copy; a texture without one is not
        // rebuilt here.
        if (SystemMemory != null)
        {
          Trace.Verbose("Texture.Reload!!! {0} {1}", this.Size, this.SizeImage);

          var usage = Config.Base.AutoGeneratedMipMap ? Usage.AutoGenerateMipMap : Usage.None;
          Texture = new Texture(Game.Device, Size.Width, Size.Height, LevelCount, usage, Format, Pool);

          // UpdateTexture copies only dirty regions, so marking the whole source dirty makes it
          // copy every pixel.
          SystemMemory.AddDirtyRectangle();
          Game.Device.UpdateTexture(SystemMemory, Texture);
        }
      }
    }

    public override void UnloadContent()
    {
      if (Texture != null)
      {
        // Only textures that LoadContent can rebuild release their device texture: render targets
        // and those with a system-memory copy. All others keep theirs.
        if (IsRenderTarget || SystemMemory != null)
        {
          Trace.Verbose("Texture.Unload!!! {0} {1} {2}", IsRenderTarget, this.Size, this.SizeImage);
          Texture.Dispose();
          Texture = null;
          if (Surface != null) Surface.Dispose();
          Surface = null;
        }
      }
    }

    /// <summary>
    /// Unloads the device texture and sets UserUnloaded; UserReload clears the flag and rebuilds.
    /// </summary>
    public void UserUnload()
    {
      Trace.Verbose("UserUnload!");
      UnloadContent();
      UserUnloaded = true;
    }

    public void UserReload()
    {
      Trace.Verbose("UserReload!");
      UserUnloaded = false;
      LoadContent(true);
    }

    /// <summary>
    /// Releases the device texture, the system-memory copy and the cached surface. It then removes
    /// the instance from the resource registry before the base disposal.
    /// </summary>
    public override void Dispose()
    {
      if (Texture != null) Texture.Dispose();
      if (SystemMemory != null) SystemMemory.Dispose();
      if (Surface != null) Surface.Dispose();

      Texture = null;
      Surface = null;
      SystemMemory = null;

      Game.Core.Resources.SafeRemove(this);

      base.Dispose();
    }

    #endregion
  }
}
