using System.Data.SQLite;
using System.IO;
using Boo.Lang;
using caltevia;
using dalverex;
using SlimORM;

namespace Dalverex.Tests
{
	/// <summary>
	/// Builds a scenario database with the game's own tables: each scene a list of shots, each
	/// shot its [command, params] entries.
	/// </summary>
	static class TestScenario
	{
		public static List Command(string name, params object[] keysAndValues)
		{
			var parameters = new Hash();
			for (int i = 0; i < keysAndValues.Length; i += 2)
				parameters[keysAndValues[i]] = keysAndValues[i + 1];
			return new List { name, parameters };
		}

		/// <summary>
		/// One page of text, with a speaker and a voice when given.
		/// </summary>
		public static List Page(string text, string speaker = "", string voice = null)
		{
			var page = new List { Command("command_message_begin"), Command("command_messageformat", "format", speaker == "" ? "normal" : "speak") };
			if (voice != null)
				page.Add(Command("command_voice", "src", voice));
			page.Add(Command("command_message", "text", text, "speaker", speaker));
			page.Add(Command("command_message_end"));
			return page;
		}

		/// <summary>
		/// A page asking question, then a choice of two links: to scene a as "A" and to b as "B".
		/// </summary>
		public static List Choice(string question, string a, string b)
		{
			return (List)(Page(question) + new List {
				Command("command_select_begin"),
				Command("command_link", "target", a), Command("command_link_message", "text", "A"),
				Command("command_link", "target", b), Command("command_link_message", "text", "B"),
				Command("command_select_end") });
		}

		/// <summary>
		/// Writes scenario name to the game's scenario storage; scenes holds each scene's name and
		/// then its shots.
		/// </summary>
		public static void Write(string name, params object[][] scenes)
		{
			string path = app.config.DataFolder + "scenario/" + name + ".db";
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.Delete(path);
			using (var conn = new SQLiteConnection("Data Source=" + path))
			{
				conn.Open();
				var cursor = new Cursor(conn);
				cursor.DeclareTable(typeof(Scene));
				cursor.DeclareTable(typeof(Shot));
				foreach (object[] scene in scenes)
				{
					var row = new Scene { scenario = name, name = (string)scene[0] };
					cursor.SaveNew(row);
					for (int line = 1; line < scene.Length; line++)
						cursor.SaveNew(new Shot { scene_id = row.Id, line = line, commands = SerializeSupport.Serialize((List)scene[line]) });
				}
				cursor.Close();
			}
		}
	}
}
