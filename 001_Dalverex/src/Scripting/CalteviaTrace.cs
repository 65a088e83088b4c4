using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Remoting;


namespace Dalverex.Scripting
{
    /// <summary>
    /// スクリプトのトレースを担うクラス。
    /// </summary>
    public static class CalteviaTrace
    {
        static RemoteTracer m_msg = null;

        /// <summary>
        /// トレース出力に使用する TraceSource 。
        /// </summary>
        public static TraceSource Tracer
        {
            // Adding a listener here makes all CalteviaTrace methods write to it, because they share
            // this single TraceSource.
            get { return _tracer; }
        }


        /// <summary>
        /// The static initializer runs before any member is first used, so _tracer is never null
        /// inside the methods below.
        /// </summary>
        static TraceSource _tracer = InitTracer();
        private static TraceSource InitTracer()
        {
            // Listeners and switch for this source come from a configuration entry named Caltevia,
            // separate from the Scripting source. Without that entry, the default switch is Off
            // and nothing is written.
            return new TraceSource("Caltevia");
        }
        

        #region public static void Critical(String message)

        /// <summary>
        /// 致命的なエラーを報告するメッセージを出力します。
        /// </summary>
        /// <param name="message">通知先に送信されるメッセージ文字列。</param>
        public static void Critical(String message)
        {
            // An id of -1 is used by every overload that takes no id.
            _tracer.TraceEvent(TraceEventType.Critical, -1, message);
        }

        /// <summary>
        /// 致命的なエラーを報告する整形済みメッセージを出力します。
        /// </summary>
        /// <param name="message">通知先に送信されるメッセージ文字列。</param>
        /// <param name="args">要求メッセージで参照される引数配列。</param>
        public static void Critical(String message, params object[] args)
        {
            // Here message is a composite format string applied to args, so literal braces must be
            // doubled. The single-argument overloads pass the text unformatted.
            _tracer.TraceEvent(TraceEventType.Critical, -1, message, args);
        }

        /// <summary>
        /// 致命的なエラーを報告するメッセージを出力します。
        /// </summary>
        /// <param name="id">トレースに対応する応用プログラムを識別する番号。</param>
        /// <param name="message">通知先に送信されるメッセージ文字列。</param>
        public static void Critical(Int32 id, String message)
        {
            _tracer.TraceEvent(TraceEventType.Critical, id, message);
        }

        /// <summary>
        /// 致命的なエラーを報告する整形済みメッセージを出力します。
        /// </summary>
        /// <param name="id">トレースに対応する応用プログラムを識別する番号。</param>
        /// <param name="message">通知先に送信されるメッセージ文字列。</param>
        /// <param name="args">要求メッセージで参照される引数配列。</param>
        public static void Critical(Int32 id, String message, params object[] args)
        {
            _tracer.TraceEvent(TraceEventType.Critical, id, message, args);
        }

        #endregion


        #region public static void Error(String message)

        /// <summary>
        /// エラーを報告するメッセージを出力します。
        /// </summary>
        /// <param name="message">通知先に送信されるメッセージ文字列。</param>
        public static void Error(String message)
        {
            // The Error and Critical levels are both emitted when the switch is set to Error.
            _tracer.TraceEvent(TraceEventType.Error, -1, message);
        }

        /// <summary>
        /// エラーを報告する整形済みメッセージを出力します。
        /// </summary>
        /// <param name="message">通知先に送信されるメッセージ文字列。</param>
        /// <param name="args">要求メッセージで参照される引数配列。</param>
        public static void Error(String message, params object[] args)
        {
            _tracer.TraceEvent(TraceEventType.Error, -1, message, args);
        }

        /// <summary>
        /// エラーを報告するメッセージを出力します。
        /// </summary>
        /// <param name="id">トレースに対応する応用プログラムを識別する番号。</param>
        /// <param name="message">通知先に送信されるメッセージ文字列。</param>
        public static void Error(Int32 id, String message)
        {
            _tracer.TraceEvent(TraceEventType.Error, id, message);
        }

        /// <summary>
        /// エラーを報告する整形済みメッセージを出力します。
        /// </summary>
        /// <param name="id">トレースに対応する応用プログラムを識別する番号。</param>
        /// <param name="message">通知先に送信されるメッセージ文字列。</param>
        /// <param name="args">要求メッセージで参照される引数配列。</param>
        public static void Error(Int32 id, String message, params object[] args)
        {
            _tracer.TraceEvent(TraceEventType.Error, id, message, args);
        }

        #endregion


        #region public static void Warning(String message)

        /// <summary>
        /// 警告を報告するメッセージを出力します。
        /// </summary>
        /// <param name="message">通知先に送信されるメッセージ文字列。</param>
        public static void Warning(String message)
        {
            // A switch must be at Warning or a more detailed level for this message to reach
            // listeners.
            _tracer.TraceEvent(TraceEventType.Warning, -1, message);
        }

        /// <summary>
        /// 警告を報告する整形済みメッセージを出力します。
        /// </summary>
        /// <param name="message">通知先に送信されるメッセージ文字列。</param>
        /// <param name="args">要求メッセージで参照される引数配列。</param>
        public static void Warning(String message, params object[] args)
        {
            _tracer.TraceEvent(TraceEventType.Warning, -1, message, args);
        }

        /// <summary>
        /// 警告を報告するメッセージを出力します。
        /// </summary>
        /// <param name="id">トレースに対応する応用プログラムを識別する番号。</param>
        /// <param name="message">通知先に送信されるメッセージ。</param>
        public static void Warning(Int32 id, String message)
        {
            _tracer.TraceEvent(TraceEventType.Warning, id, message);
        }

        /// <summary>
        /// 警告を報告する整形済みメッセージを出力します。
        /// </summary>
        /// <param name="id">トレースに対応する応用プログラムを識別する番号。</param>
        /// <param name="message">通知先に送信されるメッセージ文字列。</param>
        /// <param name="args">要求メッセージで参照される引数配列。</param>
        public static void Warning(Int32 id, String message, params object[] args)
        {
            _tracer.TraceEvent(TraceEventType.Warning, id, message, args);
        }

        #endregion


        #region public static void Info(String message)

        /// <summary>
        /// 情報メッセージを含むメッセージを出力します。
        /// </summary>
        /// <param name="message">通知先に送信されるメッセージ文字列。</param>
        public static void Info(String message)
        {
            // A switch must be at Information or a more detailed level for this message to reach
            // listeners.
            _tracer.TraceEvent(TraceEventType.Information, -1, message);
        }

        /// <summary>
        /// 情報メッセージを含む整形済みメッセージを出力します。
        /// </summary>
        /// <param name="message">通知先に送信されるメッセージ文字列。</param>
        /// <param name="args">要求メッセージで参照される引数配列。</param>
        public static void Info(String message, params object[] args)
        {
            _tracer.TraceEvent(TraceEventType.Information, -1, message, args);
        }

        /// <summary>
        /// 情報メッセージを含むメッセージを出力します。
        /// </summary>
        /// <param name="id">トレースに対応する応用プログラムを識別する番号。</param>
        /// <param name="message">通知先に送信されるメッセージ文字列。</param>
        public static void Info(Int32 id, String message)
        {
            _tracer.TraceEvent(TraceEventType.Information, id, message);
        }

        /// <summary>
        /// 情報メッセージを含む整形済みメッセージを出力します。
        /// </summary>
        /// <param name="id">トレースに対応する応用プログラムを識別する番号。</param>
        /// <param name="message">通知先に送信されるメッセージ文字列。</param>
        /// <param name="args">要求メッセージで参照される引数配列。</param>
        public static void Info(Int32 id, String message, params object[] args)
        {
            _tracer.TraceEvent(TraceEventType.Information, id, message, args);
        }

        #endregion


        #region public static void Verbose(String message)

        /// <summary>
        /// 冗長なメッセージを出力します。
        /// </summary>
        /// <param name="message">通知先に送信されるメッセージ文字列。</param>
        public static void Verbose(String message)
        {
            // This message is only emitted when the switch is set to Verbose or All.
            _tracer.TraceEvent(TraceEventType.Verbose, -1, message);
        }

        /// <summary>
        /// 冗長な整形済みメッセージを出力します。
        /// </summary>
        /// <param name="message">通知先に送信されるメッセージ文字列。</param>
        /// <param name="args">要求メッセージで参照される引数配列。</param>
        public static void Verbose(String message, params object[] args)
        {
            _tracer.TraceEvent(TraceEventType.Verbose, -1, message, args);
        }

        /// <summary>
        /// 冗長なメッセージを出力します。
        /// </summary>
        /// <param name="id">トレースに対応する応用プログラムを識別する番号。</param>
        /// <param name="message">通知先に送信されるメッセージ文字列。</param>
        public static void Verbose(Int32 id, String message)
        {
            _tracer.TraceEvent(TraceEventType.Verbose, id, message);
        }

        /// <summary>
        /// 冗長な整形済みメッセージを出力します。
        /// </summary>
        /// <param name="id">トレースに対応する応用プログラムを識別する番号。</param>
        /// <param name="message">通知先に送信されるメッセージ文字列。</param>
        /// <param name="args">要求メッセージで参照される引数配列。</param>
        public static void Verbose(Int32 id, String message, params object[] args)
        {
            _tracer.TraceEvent(TraceEventType.Verbose, id, message, args);
        }
        #endregion
        #region public static void SceneTrace(String message)
        public static void SceneTrace(String message)
        {
        }
        #endregion
    }


    /// <summary>
    /// Deriving from MarshalByRefObject means a caller in another application domain or remoting
    /// channel gets a proxy. DataTrance and event subscriptions then run on this instance rather
    /// than on a copy.
    /// </summary>
    public class RemoteTracer : MarshalByRefObject
    {
        /// <summary>
        /// Carries a single trace text from DataTrance to each subscribed handler.
        /// </summary>
        public class RemoteTracerEventArg : EventArgs
        {
            public string Message { get; set; }
            public RemoteTracerEventArg(string message)
            {
                Message = message;
            }
        }
        public delegate void CallEventHandler(RemoteTracerEventArg e);

        private CallEventHandler Callback;

        public event CallEventHandler OnTrance
        {
            // Synchronized accessors lock on this instance, so concurrent subscribe and
            // unsubscribe calls do not lose handlers.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { Callback += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { Callback -= value; }
        }
        /// <summary>
        /// Does nothing when no handler is subscribed. Handlers run in subscription order on the
        /// caller's thread, and an exception from one stops the rest and reaches the caller.
        /// </summary>
        public void DataTrance(string message)
        {
            CallEventHandler callback = Callback;
            if (callback != null)
            {
                callback(new RemoteTracerEventArg(message));
            }
        }
    }
}
