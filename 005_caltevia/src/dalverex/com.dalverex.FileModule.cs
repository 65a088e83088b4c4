/*
 * Formats a file's last write time, in local time, as a date and time string.
 */
namespace dalverex {
    using System.IO;
    [System.Runtime.CompilerServices.CompilerGlobalScope]
	public sealed class FileModule {

		public static string GetFileOfMtime(string path)
		{
			return File.GetLastWriteTime(path).ToString("yyyy/MM/dd  HH:mm:ss");
		}

		private FileModule()
		{
		}

	}
}
