/*
 * Routes script trace messages at five severity levels to one TraceSource named Scripting. Each
 * method forwards to TraceEvent with a fixed event type. Overloads without an id pass -1, and
 * overloads with args hand the message over as a composite format string. The source's switch and
 * listeners decide whether anything is written; they come from configuration or from changes made
 * through Tracer.
 */
using System;
using System.Diagnostics;

using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Remoting.Channels.Ipc;

namespace Dalverex.Scripting
{
    /// <summary>
    /// スクリプトのトレースを担うクラス。
    /// </summary>
    public static class Trace 
    {
        /// <summary>
        /// トレース出力に使用する TraceSource 。
        /// </summary>
        public static TraceSource Tracer
        {
            // Returns the instance that every method here uses. Adding a listener or changing
            // Switch.Level through it affects all later output of this class at once. For example,
            // setting Level to Verbose lets through Verbose calls that were dropped before.
            get { return _tracer; }
        }

        #region public static void Critical(String message)

        /// <summary>
        /// 致命的なエラーを報告するメッセージを出力します。
        /// </summary>
        /// <param name="message">通知先に送信されるメッセージ文字列。</param>
        public static void Critical(String message)
        {
            // Critical passes the switch at levels Critical, Error, Warning, Information, Verbose
            // and All. The id -1 marks calls that give no id; a listener that writes a header
            // shows it, as in "Scripting Critical: -1 : message".
            _tracer.TraceEvent(TraceEventType.Critical, -1, message);
        }

        /// <summary>
        /// 致命的なエラーを報告する整形済みメッセージを出力します。
        /// </summary>
        /// <param name="message">通知先に送信されるメッセージ文字列。</param>
        /// <param name="args">要求メッセージで参照される引数配列。</param>
        public static void Critical(String message, params object[] args)
        {
            // The listener formats args only for events that pass the filter. Example:
            // Critical("step {0} of {1}", 2, 5) writes "step 2 of 5". A brace in the message that
            // is not a valid placeholder can make the listener throw FormatException.
            _tracer.TraceEvent(TraceEventType.Critical, -1, message, args);
        }

        /// <summary>
        /// 致命的なエラーを報告するメッセージを出力します。
        /// </summary>
        /// <param name="id">トレースに対応する応用プログラムを識別する番号。</param>
        /// <param name="message">通知先に送信されるメッセージ文字列。</param>
        public static void Critical(Int32 id, String message)
        {
            // The caller's id replaces -1. TraceSource does not check it, so any Int32, negative
            // values included, is passed on unchanged.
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
            // Error passes when the switch level is Error or finer. With the level at Critical,
            // the event is dropped before it reaches any listener.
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
            // Same formatting rules as the other args overloads, with the caller's id in the
            // header.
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
            // Warning is written when the level is Warning, Information, Verbose or All. At Error
            // or Critical it is filtered out.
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
        /// <param name="message">通知先に送信されるメッセージ文字列。</param>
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
            // Maps to TraceEventType.Information, so a source set to Warning drops these calls.
            // Only Information, Verbose or All lets them through.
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
            // Verbose is the lowest severity and passes only at levels Verbose or All. At any
            // other level these calls cost only the switch check, and their args are never
            // formatted.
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

        /// <summary>
        /// Declared after the methods, but as the class's only static field it is set before any
        /// method can read it. The name Scripting selects this source's configuration entry.
        /// Without that entry the switch stays Off and every call here writes nothing.
        /// </summary>
        static TraceSource _tracer = new TraceSource("Scripting");

    }
}
