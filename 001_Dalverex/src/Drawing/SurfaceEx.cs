/*
 * Wraps a Direct3D9 surface as a managed resource registered in Game.Core.Resources, so it can be
 * released and rebuilt through UnloadContent and LoadContent. The default constructor makes a
 * system-memory offscreen surface the size of the viewport, and the sized one makes a render
 * target in the default pool. The static Begin/EndSwapRenderTarget pair sends rendering to a
 * temporary render target, then restores the back buffer and saves the capture as a JPEG. The data
 * returned by Begin must be passed to End.
 */
using System.Drawing;

using SlimDX;
using SlimDX.Direct3D9;

namespace Dalverex.Drawing
{
    public class SurfaceEx : Collections.ManagedResource
    {
        public Size Size { get; set; }
        public Surface Surface { get; set; }
        public Format Format { get; set; }
        public Pool Pool { get; set; }
        public SurfaceEx()
        {
            Format = Format.X8R8G8B8;
            Pool = Pool.SystemMemory;
            Size = new Size(Game.Device.Viewport.Width, Game.Device.Viewport.Height);
            CreateSelf();


            Game.Core.Resources.Add(this);
        }
        public SurfaceEx(Size size)
        {
            Format = Format.X8R8G8B8;
            Pool = Pool.Default;
            Size = size;
            Surface = Surface.CreateRenderTarget(Game.Device, Size.Width, Size.Height, Format, MultisampleType.None, 0, true);

            Game.Core.Resources.Add(this);
        }
        /// <summary>
        /// Pool picks the kind of surface, so LoadContent rebuilds the same kind the constructor
        /// made.
        /// </summary>
        private void CreateSelf()
        {
            if (Pool == Pool.Default)
                Surface = Surface.CreateRenderTarget(Game.Device, Size.Width, Size.Height, Format, MultisampleType.None, 0, true);
            else
                Surface = Surface.CreateOffscreenPlain(Game.Device, Size.Width, Size.Height, Format, Pool);
        }

        /// <summary>
        /// UnloadContent must come first; a surface that is still held makes this throw rather than
        /// leak.
        /// </summary>
        public override void LoadContent()
        {
            if (Surface != null)
                throw new DalverexException("開放されていないサーフェイスを再度確保しようとしています");
            CreateSelf();
        }

        public override void UnloadContent()
        {
            if (Surface != null) Surface.Dispose();
            Surface = null;
        }

        /// <summary>
        /// Removing itself from the resource list keeps the manager from reloading a disposed
        /// surface.
        /// </summary>
        public override void Dispose()
        {
            if (Surface != null) Surface.Dispose();
            Surface = null;

            Game.Core.Resources.SafeRemove(this);

            base.Dispose();
        }

        public struct SwapRenderTargetData
        {
            public SurfaceEx Surface;
            public Surface bbSurface;
        }
        public static SwapRenderTargetData BeginSwapRenderTarget(Size size)
        {
            SwapRenderTargetData sd = new SwapRenderTargetData();
            sd.Surface = new SurfaceEx(size);
            // The back-buffer reference is kept so End can restore it as the target and then
            // release it.
            sd.bbSurface = Game.Device.GetBackBuffer(0, 0);
            Game.Device.SetRenderTarget(0, sd.Surface.Surface);
            RenderSet.NoUseScissor = true;
            return sd;
        }
        public static void EndSwapRenderTarget(SwapRenderTargetData data, string path)
        {
            Game.Device.SetRenderTarget(0, data.bbSurface);
            data.bbSurface.Dispose();
            // Runs after the back buffer is restored; the finally frees the temporary surface and
            // turns scissoring back on even if saving fails.
            try
            {
                Surface.ToFile(data.Surface.Surface, path, ImageFileFormat.Jpg);
            }
            finally
            {
                data.Surface.Dispose();
                RenderSet.NoUseScissor = false;
            }
        }
    }
}
