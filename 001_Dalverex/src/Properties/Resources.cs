using System.Drawing;
using System.IO;

namespace Dalverex.Properties
{
	/// <summary>
	/// The files of 001_Dalverex/Resources, embedded in the assembly.
	/// </summary>
	internal static class Resources
	{
		internal static Icon dalverex_icon
		{
			// Builds a new Icon on each read, and the caller owns it.
			get { return new Icon(Open("dalverex_icon.ico")); }
		}

		internal static byte[] shader_blt
		{
			get { return ReadAll("shader_blt.fx"); }
		}

		internal static byte[] shader_mask
		{
			get { return ReadAll("shader_mask.fx"); }
		}

		internal static byte[] shader_text
		{
			get { return ReadAll("shader_text.fx"); }
		}

		static Stream Open(string name)
		{
			// Gives null when no resource has exactly this name.
			return typeof(Resources).Assembly.GetManifestResourceStream(name);
		}

		static byte[] ReadAll(string name)
		{
			// Reads the whole resource on every call and returns a fresh array.
			using (var stream = Open(name))
			using (var memory = new MemoryStream())
			{
				stream.CopyTo(memory);
				return memory.ToArray();
			}
		}
	}
}
