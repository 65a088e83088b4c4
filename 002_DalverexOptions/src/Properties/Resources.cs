// The images are blank placeholders for the missing art: no image file exists in the tree, so
// each one is a transparent bitmap of the size its control expects. The strings are the real
// tool tips ({0} = the character's name).
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Resources;

namespace Dalverex.Options.Properties
{
	/// <summary>
	/// The images and strings of the option dialogs; public because 004_dalverexsample uses the
	/// menu icons.
	/// </summary>
	public static class Resources
	{
		public static ResourceManager ResourceManager { get; } = new PlaceholderResourceManager();

		/// <summary>
		/// The boot dialog's banner.
		/// </summary>
		public static Bitmap launch { get { return (Bitmap)ResourceManager.GetObject("launch"); } }
		public static Bitmap fullscreen { get { return (Bitmap)ResourceManager.GetObject("fullscreen"); } }
		public static Bitmap Config { get { return (Bitmap)ResourceManager.GetObject("Config"); } }

		public static string ToolTip_ChangeCharTextColor { get { return ResourceManager.GetString("ToolTip_ChangeCharTextColor"); } }
		public static string ToolTip_ChangeCharVolume { get { return ResourceManager.GetString("ToolTip_ChangeCharVolume"); } }
		public static string ToolTip_MuteCharVolume { get { return ResourceManager.GetString("ToolTip_MuteCharVolume"); } }

		/// <summary>
		/// Answers GetObject with a new blank bitmap for an image name, GetString with the text for
		/// a string name, and null for any other name.
		/// </summary>
		private class PlaceholderResourceManager : ResourceManager
		{
			private static readonly Size chip = new Size(40, 40);

			private static readonly Dictionary<string, Size> images = new Dictionary<string, Size>
			{
				{ "launch", new Size(240, 150) },
				{ "fullscreen", new Size(16, 16) },
				{ "Config", new Size(16, 16) },
				// VoicePage.cs looks these up by name.
				{ "tb_aika", chip }, { "tb_chika", chip }, { "tb_izumi", chip }, { "tb_lin", chip },
				{ "tb_jun", chip }, { "tb_kanae", chip }, { "tb_kei", chip }, { "tb_maki", chip },
				{ "tb_miori", chip }, { "tb_nao", chip }, { "tb_natsume", chip }, { "tb_ouka", chip },
				{ "tb_reimi", chip }, { "tb_shidsuru", chip }, { "tb_yuuka", chip },
			};

			private static readonly Dictionary<string, string> strings = new Dictionary<string, string>
			{
				{ "ToolTip_ChangeCharTextColor", "{0}の台詞の文字色を変更します" },
				{ "ToolTip_ChangeCharVolume", "{0}の音声ボリュームを変更します。\n{0}の声だけ大きすぎる／小さすぎる場合のみご使用ください" },
				{ "ToolTip_MuteCharVolume", "チェックを外すと{0}の音声を再生しなくなります" },
			};

			public override object GetObject(string name)
			{
				return GetObject(name, null);
			}

			public override object GetObject(string name, CultureInfo culture)
			{
				Size size;
				if (images.TryGetValue(name, out size))
				{
					// 32bpp ARGB, all zero: fully transparent.
					return new Bitmap(size.Width, size.Height);
				}
				return GetString(name, culture);
			}

			public override string GetString(string name)
			{
				return GetString(name, null);
			}

			public override string GetString(string name, CultureInfo culture)
			{
				string text;
				return strings.TryGetValue(name, out text) ? text : null;
			}
		}
	}
}
