/*
 * Static logging front end over a single TraceSource named after this class's full name. The
 * static constructor leaves the source switch at Off, so nothing is emitted until a caller raises
 * the level with SetSourceLevel and registers listeners with AddListener. Debug, Info, Warn and
 * Error map to the Verbose, Information, Warning and Error event types, and TraceApi writes
 * Verbose timing records. Every logging call ends in TraceInternal, which prefixes a local
 * timestamp and the managed thread id before handing the text to the listeners. Null arguments are
 * rejected with ArgumentNullException before any formatting.
 */
using System;
using System.Diagnostics;
using System.Text;
using System.Threading;
namespace Evnevo.FRInfoProcessor.Log {
    internal static class Logging {
        #region Fields of the class
        /// <summary>
        /// Created once in the static constructor and shared by all callers. A level or listener
        /// change affects every later message.
        /// </summary>
        static TraceSource _traceSource;
        #endregion

        #region Constructor method.
        static Logging() {
            // The Error level passed here is replaced straight away by the Off level on the next
            // line.
            _traceSource = new TraceSource(typeof(Logging).FullName, SourceLevels.Error);
            SetSourceLevel(SourceLevels.Off);
        }
        #endregion

        #region Methods.
        public static void SetSourceLevel(SourceLevels level) {
            // The switch filters by event type. For example, at Warning, Warn and Error calls are
            // written while Debug, Info and TraceApi calls are dropped.
            _traceSource.Switch.Level = level;
        }
        public static void AddListener(TraceListener listener) {
            // The Contains check keeps a listener from being registered twice, which would write
            // each message twice.
            if (_traceSource.Listeners.Contains(listener) == false) {
                _traceSource.Listeners.Add(listener);
            }
        }
        public static void RemoveListener(TraceListener listener) {
            // Removing a listener that is not registered does nothing.
            if (_traceSource.Listeners.Contains(listener)) {
                _traceSource.Listeners.Remove(listener);
            }
        }
        /// <summary>
        /// A call with a single string binds to this overload, so braces in it are written as-is
        /// and never treated as format placeholders.
        /// </summary>
        public static void Debug(string message) {
            if (message == null)
                throw new ArgumentNullException(nameof(message));
            TraceInternal(TraceEventType.Verbose, message);
        }
        /// <summary>
        /// string.Format inside TraceInternal throws FormatException if fmt refers to more
        /// placeholders than vars supplies.
        /// </summary>
        public static void Debug(string fmt, params object[] vars) {
            if (fmt == null)
                throw new ArgumentNullException(nameof(fmt));
            if (vars == null)
                throw new ArgumentNullException(nameof(vars));
            TraceInternal(TraceEventType.Verbose, fmt, vars);
        }
        /// <summary>
        /// The formatted text comes first, and the exception's ToString output, including its stack
        /// trace, follows on the next line.
        /// </summary>
        public static void Debug(Exception exception, string fmt, params object[] vars) {
            if (exception == null)
                throw new ArgumentNullException(nameof(exception));
            if (fmt == null)
                throw new ArgumentNullException(nameof(fmt));
            if (vars == null)
                throw new ArgumentNullException(nameof(vars));
            TraceInternal(TraceEventType.Verbose, FormatExceptionMessage(exception, fmt, vars));
        }
        public static void Info(string message) {
            if (message == null)
                throw new ArgumentNullException(nameof(message));
            TraceInternal(TraceEventType.Information, message);
        }
        public static void Info(string fmt, params object[] vars) {
            if (fmt == null)
                throw new ArgumentNullException(nameof(fmt));
            if (vars == null)
                throw new ArgumentNullException(nameof(vars));
            TraceInternal(TraceEventType.Information, fmt, vars);
        }
        public static void Info(Exception exception, string fmt, params object[] vars) {
            if (exception == null)
                throw new ArgumentNullException(nameof(exception));
            if (fmt == null)
                throw new ArgumentNullException(nameof(fmt));
            if (vars == null)
                throw new ArgumentNullException(nameof(vars));
            TraceInternal(TraceEventType.Information, FormatExceptionMessage(exception, fmt, vars));
        }
        public static void Warn(string message) {
            if (message == null)
                throw new ArgumentNullException(nameof(message));
            TraceInternal(TraceEventType.Warning, message);
        }
        public static void Warn(string fmt, params object[] vars) {
            if (fmt == null)
                throw new ArgumentNullException(nameof(fmt));
            if (vars == null)
                throw new ArgumentNullException(nameof(vars));
            TraceInternal(TraceEventType.Warning, fmt, vars);
        }
        public static void Warn(Exception exception, string fmt, params object[] vars) {
            if (exception == null)
                throw new ArgumentNullException(nameof(exception));
            if (fmt == null)
                throw new ArgumentNullException(nameof(fmt));
            if (vars == null)
                throw new ArgumentNullException(nameof(vars));
            TraceInternal(TraceEventType.Warning, FormatExceptionMessage(exception, fmt, vars));
        }
        public static void Error(string message) {
            if (message == null)
                throw new ArgumentNullException(nameof(message));
            TraceInternal(TraceEventType.Error, message);
        }
        public static void Error(string fmt, params object[] vars) {
            if (fmt == null)
                throw new ArgumentNullException(nameof(fmt));
            if (vars == null)
                throw new ArgumentNullException(nameof(vars));
            TraceInternal(TraceEventType.Error, fmt, vars);
        }
        public static void Error(Exception exception, string fmt, params object[] vars) {
            if (exception == null)
                throw new ArgumentNullException(nameof(exception));
            if (fmt == null)
                throw new ArgumentNullException(nameof(fmt));
            if (vars == null)
                throw new ArgumentNullException(nameof(vars));
            TraceInternal(TraceEventType.Error, FormatExceptionMessage(exception, fmt, vars));
        }
        /// <summary>
        /// Example: TraceApi("Load", TimeSpan.FromMilliseconds(1500)) emits "Method: Load;Timespan:
        /// 00:00:01.5000000;Properties: " with an empty properties field.
        /// </summary>
        public static void TraceApi(string method, TimeSpan timespan) {
            if (method == null)
                throw new ArgumentNullException(nameof(method));
            string message = $"Method: {method};Timespan: {timespan.ToString()};Properties: {string.Empty}";
            TraceInternal(TraceEventType.Verbose, message);
        }
        public static void TraceApi(string method, TimeSpan timespan, string fmt, params object[] vars) {
            if (method == null)
                throw new ArgumentNullException(nameof(method));
            if (fmt == null)
                throw new ArgumentNullException(nameof(fmt));
            if (vars == null)
                throw new ArgumentNullException(nameof(vars));
            string properties = string.Format(fmt, vars);
            string message = $"Method: {method};Timespan: {timespan.ToString()};Properties: {properties}";
            TraceInternal(TraceEventType.Verbose, message);
        }
        public static void TraceApi(string method, TimeSpan timespan, string properties) {
            if (method == null)
                throw new ArgumentNullException(nameof(method));
            if (properties == null)
                throw new ArgumentNullException(nameof(properties));
            string message = $"Method: {method};Timespan: {timespan.ToString()};Properties: {properties}";
            TraceInternal(TraceEventType.Verbose, message);
        }
        /// <summary>
        /// Shared by the exception overloads: one line of formatted text, a newline, then the
        /// exception text.
        /// </summary>
        private static string FormatExceptionMessage(Exception exception, string fmt, params object[] vars) {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(string.Format(fmt, vars));
            sb.Append(exception.ToString());
            return sb.ToString();
        }
        private static void TraceInternal(TraceEventType eventType, string message) {
            // The final line layout is "[timestamp] : ThreadId=n : message", with the timestamp in
            // local time to the millisecond. The whole string is built before TraceSource checks
            // the switch level, so it is built even for events the switch drops.
            _traceSource.TraceEvent(eventType, 0, $"{DateTime.Now.ToString("[yyyy/MM/dd HH:mm:ss.fff]")} : ThreadId={Thread.CurrentThread.ManagedThreadId} : {message}");
        }
        private static void TraceInternal(TraceEventType eventType, string fmt, params object[] vars) {
            // Formats first, then writes with the same prefix as the plain-message overload.
            string message = string.Format(fmt, vars);
            _traceSource.TraceEvent(eventType, 0, $"{DateTime.Now.ToString("[yyyy/MM/dd HH:mm:ss.fff]")} : ThreadId={Thread.CurrentThread.ManagedThreadId} : {message}");
        }
        #endregion
    }
}
