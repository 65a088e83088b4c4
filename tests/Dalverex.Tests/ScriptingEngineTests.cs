/*
 * Checks the scripting engine end to end: a script written to a temporary file is loaded and
 * executed, and its functions are then called by name. An error raised inside a script function
 * must surface as DalverexScriptingException and also reach the trace listener.
 */
using System.Diagnostics;
using System.IO;
using System.Text;
using Dalverex.Scripting;
using Xunit;

namespace Dalverex.Tests
{
	public class ScriptingEngineTests
	{
		[Fact]
		public void ScriptRunsFromFileAndItsErrorsAreLoggedAndThrown()
		{
			var log = new StringWriter();
			// Level All keeps the error's trace entry from being filtered out before the log text
			// is searched.
			Dalverex.Scripting.Trace.Tracer.Switch.Level = SourceLevels.All;
			Dalverex.Scripting.Trace.Tracer.Listeners.Add(new TextWriterTraceListener(log));

			var script = Path.GetTempFileName();
			// answer returns 6 * 7 = 42, as the first assertion expects; fail raises
			// ValueError('broken'), whose text must later appear in the log.
			File.WriteAllText(script, "def answer():\n    return 6 * 7\n\ndef fail():\n    raise ValueError('broken')\n");
			Engine.Initialize();
			Engine.LoadScriptSourceFromFile(script, Encoding.UTF8);
			Engine.Execute();

			Assert.Equal(42, Engine.CallFunction("answer"));
			Assert.Throws<DalverexScriptingException>(() => Engine.CallFunction("fail"));
			// Flush before reading the StringWriter, since the listener may still hold buffered
			// output.
			Dalverex.Scripting.Trace.Tracer.Flush();
			Assert.Contains("ValueError: broken", log.ToString());
			// A second Initialize on an engine that is already set up is expected to throw.
			Assert.Throws<DalverexScriptingException>(() => Engine.Initialize());
			File.Delete(script);
		}
	}
}
