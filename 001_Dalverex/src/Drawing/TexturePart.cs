using System.Drawing;
using SlimDX;

namespace Dalverex.Drawing
{
  /// <summary>
  /// テクスチャの一つの部品
  /// </summary>
	public class TexturePart
	{
    #region Public Prop
    public TextureEx TextureEx{ get; set; }

    /// <summary>
    /// 左端からの位置
    /// </summary>
    public Vector2 UV { get; set; }
    /// <summary>
    /// UVを全体とした比で表す、縦の長さ
    /// </summary>
    public Vector2 UVSize { get; set; }

    /// <summary>
    /// Size of the whole parent texture, copied from TextureEx when the part is made.
    /// </summary>
    public Size Size { get; set; }
    /// <summary>
    /// //D3DSURFACE_DESCと同じ敵解釈
    /// </summary>
    public Size SizeImage { get; set; }

    #endregion
	}
}
