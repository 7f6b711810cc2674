using System.Diagnostics;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Cyravex.Logging
{
    /// <summary>
    /// Global log: writes to the <see cref="Logger" /> the application sets, or else to <see cref="Trace" />.
    /// The sender (its type name, or the string itself) names the source. Messages take their arguments either
    /// by position ("{0}") or by name ("{mlfb}", in the order given).
    /// </summary>
    public static class GLog
    {
        public static ILogger Logger { get; set; }

        public static void Debug(object sender, string message, params object[] args) => Write("Debug", sender, null, message, args);

        public static void Info(object sender, string message, params object[] args) => Write("Info", sender, null, message, args);

        public static void Info(string message, object sender) => Write("Info", sender, null, message, null);

        public static void Info(string message) => Write("Info", null, null, message, null);

        public static void Info(object sender, Exception exception, string message = null, params object[] args) => Write("Info", sender, exception, message, args);

        public static void Info(Exception exception, object sender) => Write("Info", sender, exception, null, null);

        public static void Info(Exception exception) => Write("Info", null, exception, null, null);

        public static void Warning(object sender, string message, params object[] args) => Write("Warning", sender, null, message, args);

        public static void Warning(string message, object sender) => Write("Warning", sender, null, message, null);

        public static void Warning(string message) => Write("Warning", null, null, message, null);

        public static void Warning(object sender, Exception exception, string message = null, params object[] args) => Write("Warning", sender, exception, message, args);

        public static void Warning(Exception exception, object sender) => Write("Warning", sender, exception, null, null);

        public static void Warning(Exception exception) => Write("Warning", null, exception, null, null);

        public static void Error(object sender, string message, params object[] args) => Write("Error", sender, null, message, args);

        public static void Error(string message, object sender) => Write("Error", sender, null, message, null);

        public static void Error(string message) => Write("Error", null, null, message, null);

        public static void Error(object sender, Exception exception, string message = null, params object[] args) => Write("Error", sender, exception, message, args);

        public static void Error(Exception exception, object sender) => Write("Error", sender, exception, null, null);

        public static void Error(Exception exception) => Write("Error", null, exception, null, null);

        /// <summary>An exception with a text (a message or the name of where it happened); without it the call
        /// <c>Error(exception, "text")</c> matches two overloads equally.</summary>
        public static void Error(Exception exception, string message) => Write("Error", null, exception, message, null);

        private static void Write(string level, object sender, Exception exception, string message, object[] args)
        {
            var text = Format(message, args);
            var logger = Logger;
            if (logger != null)
            {
                var source = sender ?? typeof(GLog);
                switch (level)
                {
                    case "Error":
                        if (text != null) logger.Error(text, source);
                        if (exception != null) logger.Error(exception, source);
                        return;
                    case "Warning":
                        if (text != null) logger.Warning(text, source);
                        if (exception != null) logger.Warning(exception, source);
                        return;
                    default:
                        if (text != null) logger.Info(text, source);
                        if (exception != null) logger.Info(exception, source);
                        return;
                }
            }

            var name = sender as string ?? sender?.GetType().FullName;
            Trace.WriteLine($"{level} [{name}] {text}{(exception == null ? string.Empty : " " + exception)}");
        }

        private static string Format(string message, object[] args)
        {
            if (message == null || args == null || args.Length == 0)
            {
                return message;
            }

            var index = 0;
            var positional = Regex.Replace(message, @"\{([A-Za-z_][A-Za-z0-9_]*)\}", _ => "{" + index++.ToString(CultureInfo.InvariantCulture) + "}");
            try
            {
                return string.Format(CultureInfo.InvariantCulture, positional, args);
            }
            catch (FormatException)
            {
                return message + " " + string.Join(", ", args);
            }
        }
    }
}
