/*
 * Hosts one IronPython engine in static state shared by every caller. Initialize creates the
 * engine; a source is then loaded from a file or string, or a compiled module is imported into the
 * shared scope. Execute and CallFunction run against that scope through CallFunctionImp, which
 * passes the formatted error to Trace.Error and throws a generic scripting exception. EnableDebug
 * must run before Initialize, because the debug flag is read only there.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Reflection;

using Microsoft.Scripting.Hosting;
using Microsoft.Scripting.Hosting.Providers;
using Microsoft.Scripting.Runtime;

using IronPython;
using IronPython.Runtime;
using IronPython.Runtime.Exceptions;
using IronPython.Compiler;

using Dalverex;
using SlimDX.Direct3D9;



namespace Dalverex.Scripting
{
	/// <summary>
	/// スクリプトを実行するエンジンです
	/// </summary>
	public static class Engine
	{
		/// <summary>
		/// Stays null until Initialize; the public guards treat non-null as initialized.
		/// </summary>
		static private ScriptEngine pythonEngine = null;
		static private ScriptSource source = null;
		/// <summary>
		/// Created by LoadScriptSourceFromFile or replaced by the module LoadModule imports;
		/// SetVariable, Execute and CallFunction read it, so one of those two must run first.
		/// </summary>
		static private ScriptScope scriptScope = null;
		static private bool DebugEnable = false;

		#region プロパティ

		public static ScriptEngine PythonEngine
		{
			get
			{
				return pythonEngine;
			}
		}

		public static ScriptSource Source
		{
			get
			{
				return source;
			}
		}

		public static ScriptScope Scope
		{
			get
			{
				return scriptScope;
			}
		}
		#endregion

		
		#region スクリプトデバッガ操作
		/// <summary>
		/// コンパイル済みのスクリプトを実行するデリゲートです。
		/// </summary>
		public delegate object CompiledMethod(Scope scope, LanguageContext language);
		#endregion

		#region スクリプトの動的実行
		/// <summary>
		/// スクリプトエンジンを動作させる前に、
		/// 初期化します
		/// </summary>
		public static void Initialize()
		{
			// A second call throws instead of replacing the engine and dropping its state.
			if (PythonEngine != null)
			{
				throw new DalverexScriptingException("インタプリタはすでに初期化されています");
			}

			Dictionary<string, object> options = new Dictionary<string, object>();
			// Frames is always on; Debug is added only when EnableDebug ran before this call.
			options["Frames"] = ScriptingRuntimeHelpers.True;
			if (DebugEnable == true)
			{
				options["Debug"] = ScriptingRuntimeHelpers.True;
			}
			pythonEngine = IronPython.Hosting.Python.CreateEngine(options);
		}


		/// <summary>
		/// スクリプトファイルからスクリプトを読み込みます。
		/// </summary>
		public static void LoadScriptSourceFromFile(string ScriptPath, Encoding encoding)
		{
			// A null path keeps the current source but still creates the scope, so the call can
			// serve only to set up the scope.
			if (ScriptPath != null)
			{
				source = PythonEngine.CreateScriptSourceFromFile(ScriptPath, encoding);
			}

			if (scriptScope == null)
			{
				scriptScope = pythonEngine.CreateScope();
			}			
		}

		/// <summary>
		/// 文字列からスクリプトを読み込みます。
		/// </summary>
		public static void SetStringScript(string script, Encoding encoding)
		{
			// Replaces only the source and creates no scope, so Execute afterwards needs a scope
			// from an earlier call.
			source = pythonEngine.CreateScriptSourceFromString(script);
		}
				
		public static void LoadModule(string ModulePath, string main, string[] references)
		{
			string fullpath = Path.GetFullPath(ModulePath);

			

			// Assembly.LoadFile needs an absolute path, hence GetFullPath; loading into the
			// runtime lets scripts import the assembly's types.
			Assembly assembly = Assembly.LoadFile(fullpath);
			
			
			pythonEngine.Runtime.LoadAssembly(assembly);

			
			PythonContext pc = HostingHelpers.GetLanguageContext(pythonEngine) as PythonContext;
			
			try
			{
				// The imported module's scope becomes the shared scope; if the module raises
				// SystemExit, the exception is printed and logged and the previous scope stays.
				scriptScope = IronPython.Hosting.Python.ImportModule(pythonEngine, main);

			}
			catch (SystemExitException ex)
			{				
				Console.WriteLine(ex.ToString());
				Trace.Error(pc.FormatException(ex));
			}

			
		}

		/// <summary>
		/// インタプリタの検索パスを追加設定します。
		/// </summary>
		public static void AddSearchPath(string path)
		{
			if (PythonEngine == null)
			{
				throw new DalverexScriptingUninitializedException();
			}

			// Read, append, write back; duplicates are not checked, so adding a path twice lists
			// it twice.
			var searchPath = pythonEngine.GetSearchPaths();
			searchPath.Add(path);
			pythonEngine.SetSearchPaths(searchPath);
		}

		/// <summary>
		/// グローバルスコープに保存されている、スクリプト変数を設定します。
		/// </summary>
		public static void SetVariable(string name, object value)
		{
			if (PythonEngine == null)
			{
				throw new DalverexScriptingUninitializedException();
			}

			Scope.SetVariable(name, value);
		}

		/// <summary>
		/// スクリプトを同期実行します。
		/// </summary>
		public static object Execute()
		{
			if (PythonEngine == null)
			{
				throw new DalverexScriptingUninitializedException();
			}

			return CallFunctionImp(() => Source.Execute(Scope));
		}


		public static object ExecuteCompiledMethod(CompiledMethod method)
		{
			if (PythonEngine == null)
			{
				throw new DalverexScriptingUninitializedException();
			}

			var language = HostingHelpers.GetLanguageContext(PythonEngine);
			// Uses the language's __main__ scope, not the shared scope, and bypasses
			// CallFunctionImp, so exceptions reach the caller unchanged.
			var scope = language.GetScope("__main__");//GLOBAL名前空間を取得
			return method.Invoke(scope, language);

		}

		/// <summary>
		/// スクリプト内に定義された関数を読み出して同期実行します。
		/// 引数はサポートしていません。
		/// </summary>
		public static object CallFunction(string funcName)
		{
			if (PythonEngine == null)
			{
				throw new DalverexScriptingUninitializedException();
			}

			return CallFunctionImp(() =>
			{

				// The variable must hold a Python function; it is invoked with no arguments.
				object func = Scope.GetVariable<PythonFunction>(funcName);
				return PythonEngine.Runtime.Operations.Invoke(func);
			});

		}
		#endregion

		#region デリゲート
		delegate object callee();
		#endregion

		#region スクリプト実行時例外
		/// <summary>
		/// スクリプトの実行中発生した例外をチェックします
		/// </summary>
		public static bool CheckScriptingException(Exception ex)
		{
					
			// 例外をエラーログ出力する
			PythonContext pc = HostingHelpers.GetLanguageContext(pythonEngine) as PythonContext;

			// Returns true after logging, whatever the exception.
			Trace.Error(pc.FormatException(ex));
			return true;
		}

		/// <summary>
		/// スクリプト実行例外を文字列で取得します
		/// </summary>
		public static string FormatScriptingException(Exception ex)
		{
			PythonContext pc = HostingHelpers.GetLanguageContext(pythonEngine) as PythonContext;
			return pc.FormatException(ex);
		}	


		/// <summary>
		/// 呼び出し可能な関数の場合、共通してtryする処理です
		/// </summary>
		private static object CallFunctionImp(callee func)
		{
			try
			{
				// Both catch blocks fall through to the throw below, so a failed run never returns
				// a value and the caught exception is not attached.
				return func();
			}
			catch (Direct3D9Exception dex)
			{
				// Direct3D9が初期化されていないのかも・・・

				Trace.Error(dex.ToString());
			}
			catch (Exception ex)
			{
				CheckScriptingException(ex);
				
			}

			throw new DalverexScriptingException();
		}
		#endregion

		#region スタックフレームを文字列に変換
		/// <summary>
		/// スタックフレーム情報を文字列に変換します。
		/// </summary>
		private static string FrameToString(DynamicStackFrame frame)
		{
			string name = frame.GetMethodName();
			int line = frame.GetFileLineNumber();

			return string.Format("  File \"{0}\", line {1}, in {2}", frame.GetFileName(), (line == 0) ? "unknown" : line.ToString(), name);
		}

		private static string FrameToString(System.Diagnostics.StackFrame frame)
		{
			return string.Format("  File \"{0}\", line {1}, in {2}", frame.GetFileName(), frame.GetFileLineNumber(), frame.GetMethod().ToString());
		}
		#endregion


		#region デバッグ
		/// <summary>
		/// スクリプトエンジンのデバッグ実行を可能にします。
		/// 遅くなるので、開発中にしか使用しないでください
		/// Initialize()前にコールする必要があります
		/// </summary>
		public static void EnableDebug()
		{
			// Only sets the flag; it takes effect when Initialize builds the engine.
			DebugEnable = true;
		}
		#endregion
	}

	/// <summary>
	/// Scripting関連の例外です
	/// </summary>
	public class DalverexScriptingException : DalverexException
	{
		public DalverexScriptingException()
		{
			// Default message, used when CallFunctionImp rethrows after a failed run.
			_message = "スクリプト実行中に例外が発生しました。";
		}

		public DalverexScriptingException(string message)
		{
			_message = message;
		}
	}

	/// <summary>
	/// 未初期化の場合のexception
	/// </summary>
	public class DalverexScriptingUninitializedException : DalverexException
	{
		public DalverexScriptingUninitializedException()
		{
			_message = "Dalverex.Scripting.Engine.Initialize()を先に呼び出してください";
		}
	}
}
