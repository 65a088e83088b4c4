/*
 * Gives application code its own logging entry point: a static wrapper over one TraceSource with a
 * method per event level, plus a text-file listener placed in the user's application data folder.
 * Every call passes straight to TraceSource.TraceEvent, so whether anything is written depends on
 * the switch level and listeners configured for the source. Overloads without an id pass -1, and
 * those taking args treat the message as a composite format string. The listener class only
 * decides where the file goes; writing and flushing come from TextWriterTraceListener.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Security.Permissions;

namespace Dalverex
{
    /// <summary>
    /// アプリケーション用トレースソース容れ物
    /// </summary>
    public static class AppTrace
    {
        /// <summary>
        /// A separate source named "App", so application logs can be routed and filtered apart from
        /// the library's "Dalverex" source.
        /// </summary>
        private static TraceSource _tracer = new TraceSource("App");
        /// <summary>
        /// Exposes the source so code can add listeners or change its switch at run time, in
        /// addition to any configuration.
        /// </summary>
        public static TraceSource Tracer
        {
            get { return _tracer; }
        }

        /// <summary>
        /// Overloads without an id pass -1, so events logged this way cannot be told apart by id.
        /// </summary>
        public static void Critical(string message)
        {
            _tracer.TraceEvent(TraceEventType.Critical, -1, message);
        }
        /// <summary>
        /// message is a format string filled from args, in the manner of String.Format, when the
        /// event reaches a listener.
        /// </summary>
        public static void Critical(string message, params object[] args)
        {
            _tracer.TraceEvent(TraceEventType.Critical, -1, message, args);
        }
        /// <summary>
        /// Caller-chosen ids let related events be grouped or filtered in the output.
        /// </summary>
        public static void Critical(int id, string message)
        {
            _tracer.TraceEvent(TraceEventType.Critical, id, message);
        }
        public static void Critical(int id, string message, params object[] args)
        {
            _tracer.TraceEvent(TraceEventType.Critical, id, message, args);
        }

        public static void Error(string message)
        {
            _tracer.TraceEvent(TraceEventType.Error, -1, message);
        }
        public static void Error(string message, params object[] args)
        {
            _tracer.TraceEvent(TraceEventType.Error, -1, message, args);
        }
        public static void Error(int id, string message)
        {
            _tracer.TraceEvent(TraceEventType.Error, id, message);
        }
        public static void Error(int id, string message, params object[] args)
        {
            _tracer.TraceEvent(TraceEventType.Error, id, message, args);
        }

        public static void Warning(string message)
        {
            _tracer.TraceEvent(TraceEventType.Warning, -1, message);
        }
        public static void Warning(string message, params object[] args)
        {
            _tracer.TraceEvent(TraceEventType.Warning, -1, message, args);
        }
        public static void Warning(int id, string message)
        {
            _tracer.TraceEvent(TraceEventType.Warning, id, message);
        }
        public static void Warning(int id, string message, params object[] args)
        {
            _tracer.TraceEvent(TraceEventType.Warning, id, message, args);
        }

        public static void Info(string message)
        {
            _tracer.TraceEvent(TraceEventType.Information, -1, message);
        }
        public static void Info(string message, params object[] args)
        {
            _tracer.TraceEvent(TraceEventType.Information, -1, message, args);
        }
        public static void Info(int id, string message)
        {
            _tracer.TraceEvent(TraceEventType.Information, id, message);
        }
        public static void Info(int id, string message, params object[] args)
        {
            _tracer.TraceEvent(TraceEventType.Information, id, message, args);
        }

        public static void Verbose(string message)
        {
            _tracer.TraceEvent(TraceEventType.Verbose, -1, message);
        }
        public static void Verbose(string message, params object[] args)
        {
            _tracer.TraceEvent(TraceEventType.Verbose, -1, message, args);
        }
        public static void Verbose(int id, string message)
        {
            _tracer.TraceEvent(TraceEventType.Verbose, id, message);
        }
        public static void Verbose(int id, string message, params object[] args)
        {
            _tracer.TraceEvent(TraceEventType.Verbose, id, message, args);
        }
    }

    /// <summary>
    /// アプリケーションデータフォルダにテキスト形式のログを吐く
    /// </summary>
    [HostProtection(Synchronization = true)]
    public class AppDataTextWriterTraceListener : TextWriterTraceListener
    {
        /// <summary>
        /// The file name is joined to the roaming ApplicationData folder; an absolute fileName
        /// makes Path.Combine return it unchanged, so the folder is then ignored.
        /// </summary>
        public AppDataTextWriterTraceListener(string fileName)
            : base(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), fileName))
        {

        }
    }
}
