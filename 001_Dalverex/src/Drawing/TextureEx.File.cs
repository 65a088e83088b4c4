using System.IO;
using Format = SlimDX.Direct3D9.Format;

namespace Dalverex.Drawing
{
  public partial class TextureEx
  {
    /// <summary>
    /// Reads the image file through FromStream, which decodes into A8R8G8B8 whatever format is
    /// asked for.
    /// </summary>
    public static TextureEx FromFile(string path, Format format)
    {
      using (var stream = File.OpenRead(path))
      {
        return FromStream(stream);
      }
    }
  }
}
