/*
 * Sends the library's own diagnostics to a single TraceSource through static methods for the event
 * levels Critical, Error, Warning, Info and Verbose. Each level has four overloads, with or
 * without an event id and with or without format arguments; -1 is passed as the id when none is
 * given. Whether an event is written depends on the source's switch level and listeners.
 * Application code has the parallel AppTrace class with its own source, so the two outputs can be
 * filtered separately.
 */
using System.Diagnostics;

namespace Dalverex
{
    /// <summary>
    /// ライブラリ用トレースソース容れ物
    /// </summary>
    public static class Trace
    {
        /// <summary>
        /// One shared source named "Dalverex"; listeners and the switch level come from
        /// configuration under that name.
        /// </summary>
        private static TraceSource _tracer = new TraceSource("Dalverex");

        /// <summary>
        /// Exposes the source so listeners or the switch level can be changed at run time.
        /// </summary>
        public static TraceSource Tracer
        {
            get { return _tracer; }
        }

        public static void Critical(string message)
        {
            _tracer.TraceEvent(TraceEventType.Critical, -1, message);
        }
        /// <summary>
        /// message is a composite format string, filled from args when a listener writes the event.
        /// </summary>
        public static void Critical(string message, params object[] args)
        {
            _tracer.TraceEvent(TraceEventType.Critical, -1, message, args);
        }
        /// <summary>
        /// Caller-chosen ids let events be told apart in the output.
        /// </summary>
        public static void Critical(int id, string message)
        {
            _tracer.TraceEvent(TraceEventType.Critical, id, message);
        }
        public static void Critical(int id, string message, params object[] args)
        {
            _tracer.TraceEvent(TraceEventType.Critical, id, message, args);
        }

        /// <summary>
        /// TimeManager reports exceptions thrown by Update at this level.
        /// </summary>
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

        /// <summary>
        /// RenderSet and TextRenderSet2 log a device mismatch between Game.Device and the effect at
        /// this level.
        /// </summary>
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

        /// <summary>
        /// The lowest level; it is written only when the switch allows Verbose.
        /// </summary>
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
}
