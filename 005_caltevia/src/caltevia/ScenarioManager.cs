using System;
using System.Data.SQLite;
using System.IO;
using System.Text;
using System.Threading;
using Boo.Lang;
using Boo.Lang.Runtime;
using Dalverex.Scripting;
using dalverex;
using SlimORM;

namespace caltevia
{
	/// <summary>
	/// Thrown by a script command to leave the running scene; the scene queued by NextScene runs
	/// next.
	/// </summary>
	[Serializable]
	public class ExitFromScriptException : Exception
	{
	}

	/// <summary>
	/// The scenario state of a play (Local), what every play has seen (Shared), and the script
	/// thread that runs scenes. A scene id has the shape "&lt;scenario&gt;.&lt;scene&gt;": the
	/// scenario is the database "&lt;scenario&gt;.db" of storage "scenario", the scene a row of its
	/// table scenes, and each of its shots one page, run in the order of their line.
	/// </summary>
	[Serializable]
	public class ScenarioManager
	{
		public LocalData Local;
		public SharedData Shared;
		/// <summary>
		/// The opening sets it once the title's layers are prepared; InitializeComponent waits on
		/// it.
		/// </summary>
		public AutoResetEvent autoresetevent = new AutoResetEvent(false);
		public string scn_path = string.Empty;
		public int lastline;

		protected CalteviaSystem system;
		protected string next;
		protected int nextline;
		protected string endScenario;
		protected bool omake;
		protected bool shuttingdown;

		public ScenarioManager(CalteviaSystem system)
		{
			this.system = system;
			Local = new LocalData();
			Shared = new SharedData();
			if (File.Exists(SharedDataPath))
				Shared = SerializeSupport.DeSerialize<SharedData>(File.ReadAllBytes(SharedDataPath));
		}

		protected string SharedDataPath
		{
			get { return Dalverex.Config.Base.SaveFolderPath + app.config.SharedDataFile; }
		}

		public void SetState(string state)
		{
			Local.state = state;
		}

		public void InitLocalData()
		{
			Local = new LocalData();
		}

		/// <summary>
		/// Only event pictures count as seen; other storages are ignored.
		/// </summary>
		public void CheckEv(string src, string storage)
		{
			if (storage == "ev" || storage == "evh")
				Shared.ev[src] = true;
		}

		/// <summary>
		/// Whether the current page was read in any play before.
		/// </summary>
		public bool WasRead()
		{
			return Shared.lines.ContainsKey(scn_path + ":" + lastline);
		}

		public void SetLocalVariable(string name, object value)
		{
			Local.variables[name] = value;
		}

		public void SetSharedVariable(string name, object value)
		{
			Shared.variables[name] = value;
		}

		public void NextDay()
		{
			Local.variables["Day"] = CountUp(Local.variables["Day"]);
		}

		public void NextChapter()
		{
			Local.variables["Chapter"] = CountUp(Local.variables["Chapter"]);
		}

		static int CountUp(object count)
		{
			return count == null ? 2 : RuntimeServices.UnboxInt32(count) + 1;
		}

		/// <summary>
		/// True for an empty cond. Otherwise cond is "local.name" or "shared.name", true when the
		/// variable holds a true value, or such a name, an operator (== != &lt; &lt;= &gt; &gt;=) and
		/// a value, all separated by spaces; numbers compare as numbers.
		/// </summary>
		public bool CheckCondition(string cond)
		{
			if (string.IsNullOrEmpty(cond))
				return true;
			string[] terms = cond.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			object value = GetVariable(terms[0]);
			if (terms.Length == 1)
				return RuntimeServices.ToBool(value);
			double number;
			if (!double.TryParse(terms[2], out number))
			{
				bool same = terms[2] == (value as string);
				return terms[1] == "==" ? same : !same;
			}
			double x = value == null ? 0 : RuntimeServices.UnboxDouble(value);
			switch (terms[1])
			{
				case "==": return x == number;
				case "!=": return x != number;
				case "<": return x < number;
				case "<=": return x <= number;
				case ">": return x > number;
				case ">=": return x >= number;
			}
			throw new Exception("条件の演算子が正しくありません: " + cond);
		}

		protected object GetVariable(string name)
		{
			if (name.StartsWith("local."))
				return Local.variables[name.Substring(6)];
			if (name.StartsWith("shared."))
				return Shared.variables[name.Substring(7)];
			throw new Exception("条件の変数名が正しくありません: " + name);
		}

		/// <summary>
		/// Starts the scene target, or the scene that the end scenario names when it ends.
		/// </summary>
		public void SetScenario(string target, bool reset)
		{
			if (reset)
				endScenario = null;
			NextScene(target, false);
			system.stage_pulse();
		}

		/// <summary>
		/// Queues the scene to run next; "local.next_scene" means the scene in Local.next_scene, and
		/// when that is empty the running scene goes on. The caller wakes the script thread, or
		/// leaves the running scene by throwing ExitFromScriptException.
		/// </summary>
		public void NextScene(string target, bool unused)
		{
			if (target == "local.next_scene")
				target = Local.next_scene;
			CalteviaTrace.Info("NextScene: " + target);
			if (string.IsNullOrEmpty(target))
				return;
			// A replay chosen in the gallery begins with the scene it jumps to.
			if (Local.state == "scene_repeat_begin")
				Local.state = "scene_repeat";
			lock (this)
			{
				next = target;
				nextline = 0;
			}
		}

		/// <summary>
		/// The scenario to run when the current one ends; ":noscenario:" runs none.
		/// </summary>
		public void SetEndScenario(string scenario)
		{
			endScenario = scenario;
		}

		/// <summary>
		/// Leaves the running scene; the script thread waits for the next one.
		/// </summary>
		public void ClearScenario()
		{
			lock (this)
			{
				next = string.Empty;
			}
		}

		public void SetOmake(bool omake)
		{
			this.omake = omake;
		}

		public void ExitSceneReplay()
		{
			if (omake)
				system.TokutenModeFrame.BackToSceneMode();
			else
				system.SceneModeFrame.BackToSceneMode();
		}

		public void save_to_file()
		{
			File.WriteAllBytes(SharedDataPath, SerializeSupport.Serialize(Shared));
		}

		public Hash getmeta()
		{
			return new Hash {
				{ "scenario", scn_path },
				{ "line", lastline },
				{ "local", Local },
			};
		}

		/// <summary>
		/// Restores a play and has the script thread go on from its page.
		/// </summary>
		public void setmeta(Hash data)
		{
			Local = (LocalData)data["local"];
			lock (this)
			{
				next = (string)data["scenario"];
				nextline = (int)data["line"];
			}
			system.stage_pulse();
		}

		/// <summary>
		/// Whether the running scene must stop: another scene is queued, the scenario was cleared,
		/// the title is shown again, or the game ends.
		/// </summary>
		protected bool Interrupted
		{
			get { return next != null || system.TitleFrame.OnTitle || shuttingdown; }
		}

		/// <summary>
		/// The script thread: the opening first, then each queued scene.
		/// </summary>
		public void run()
		{
			try
			{
				system.TitleFrame.BeginningStage();
			}
			catch (Exception ex)
			{
				Report(ex);
				autoresetevent.Set();
			}
			while (!shuttingdown)
			{
				string target;
				int line;
				lock (this)
				{
					target = next;
					line = nextline;
					next = null;
				}
				if (string.IsNullOrEmpty(target))
				{
					system.stage_wait(() => next != null);
					continue;
				}
				try
				{
					if (RunScene(target, line) && !Interrupted)
						EndScenario();
				}
				catch (ExitFromScriptException)
				{
				}
				catch (Exception ex)
				{
					Report(ex);
				}
			}
		}

		protected void Report(Exception ex)
		{
			CalteviaTrace.Error(ex.ToString());
			Dalverex.Config.Volatile.ErrorMessage = ex.ToString();
		}

		public void shutdown()
		{
			shuttingdown = true;
			system.stage_pulse();
		}

		/// <summary>
		/// Runs the shots of scene target from line on; false when the scene was left early.
		/// </summary>
		protected bool RunScene(string target, int line)
		{
			CalteviaTrace.Info("RunScene: " + target + " line " + line);
			int dot = target.IndexOf('.');
			string scenario = target.Substring(0, dot);
			System.Collections.Generic.List<Shot> shots = LoadShots(scenario, target.Substring(dot + 1));
			scn_path = target;
			Shared.lines[target] = true;
			foreach (Shot shot in shots)
			{
				if (shot.line < line)
					continue;
				lastline = shot.line;
				system.Voice.OnBeginShot();
				lock (system.PresentSync)
				{
					system.PlayData.CreateSnap();
				}
				if (system.SkipManager.Skipping() && !WasRead() && !Dalverex.Config.Current.ForceTextSkip)
					system.SkipManager.DisableSkipping();
				if (!Run(shot.prepared) || !Run(shot.commands))
					return false;
				// A click that came while the page was being built does not turn it.
				system.stage_wait(() => Interrupted);
				if (Interrupted)
					return false;
				Shared.lines[scn_path + ":" + lastline] = true;
			}
			return true;
		}

		/// <summary>
		/// Runs each [name, params] entry of a shot's blob through IsnCommands; false when the scene
		/// must stop. A shot without prepare_ calls stores NULL.
		/// </summary>
		protected bool Run(object blob)
		{
			if (!(blob is byte[]))
				return true;
			foreach (List command in SerializeSupport.DeSerialize<List>(blob))
			{
				system.Commands.Invoke((string)command[0], command[1]);
				if (Interrupted)
					return false;
			}
			return true;
		}

		protected System.Collections.Generic.List<Shot> LoadShots(string scenario, string scene)
		{
			var shots = new System.Collections.Generic.List<Shot>();
			string path = system.baggage.GetPathFromStorage(scenario + ".db", "scenario").path;
			using (var conn = new SQLiteConnection(new StringBuilder("Data Source=").Append(path).Append(";Read Only=True").ToString()))
			{
				conn.Open();
				var cursor = new Cursor(conn);
				Scene found = null;
				foreach (Scene s in new Query(cursor, typeof(Scene)).Filter(new Hash { { "scenario", scenario }, { "name", scene } }))
					found = s;
				if (found == null)
					throw new Exception(new StringBuilder("シナリオ[").Append(scenario).Append("]にシーン[").Append(scene).Append("]はありません").ToString());
				foreach (Shot shot in new Query(cursor, typeof(Shot)).Filter(new Hash { { "scene_id", found.Id }, { "order_by", "line" } }))
					shots.Add(shot);
				cursor.Close();
			}
			return shots;
		}

		/// <summary>
		/// A scene ended without naming the next: the end scenario runs, or the title returns.
		/// </summary>
		protected void EndScenario()
		{
			if (endScenario == ":noscenario:")
				return;
			if (!string.IsNullOrEmpty(endScenario))
			{
				NextScene(endScenario, false);
				return;
			}
			system.TitleFrame.TitleBegin();
		}
	}
}
