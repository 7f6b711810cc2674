/*
 * Writes leveled diagnostic lines to System.Diagnostics.Trace, and filters each message by a level
 * chosen per source type or per named topic. TraceObject resolves the source's Type and looks up
 * its allowed level in a cache. On a miss, it derives the level from the type's TraceTopic
 * attributes through named TraceSwitch instances, which are also cached by name. A message passes
 * when its level is no more verbose than the allowed level, and WriteTrace then formats one
 * fixed-width line. Exception traces are built as an indented text block that walks inner
 * exceptions, and they are emitted at Error level.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Tools;



namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base
{
  
    internal class CommonExtensions
    { }
}

namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Tracing
{
    /// <summary>
    /// Class that implements tracing concepts.
    /// </summary>
    internal static class Tracer
    {
        private const int DefaultIndent = 3;
        /// <summary>
        /// Total character width of the underscore and dash separator lines in exception traces.
        /// </summary>
        private const int DisplayWidth = 100;
        private static readonly TraceLevel DefaultLevel;
        /// <summary>
        /// Indexed by (int)level - 1, so Error=1 maps to "E", Warning=2 to "W", Info=3 to a blank
        /// and Verbose=4 to ".".
        /// </summary>
        private static readonly string[] Prefixes;

        /// <summary>
        /// Caches the allowed level per source type, so attribute reflection runs once per type.
        /// </summary>
        private static ConcurrentDictionary<Type, TraceLevel> map;
        /// <summary>
        /// Caches TraceSwitch instances by topic name, so each switch reads its configuration only
        /// once.
        /// </summary>
        private static ConcurrentDictionary<string, TraceSwitch> switches;

        static Tracer()
        {
            Prefixes = new[] { "E", "W", " ", "." };
            map = new ConcurrentDictionary<Type, TraceLevel>();
            switches = new ConcurrentDictionary<string, TraceSwitch>();

            // Info is only the fallback value, used when the configuration does not set a level
            // for the "Default" switch.
            var defaultSwitch = new TraceSwitch("Default", "default trace level", TraceLevel.Info.ToString());
            switches.TryAdd("Default", defaultSwitch);

            // A configured Off is raised to Info, so untagged types never fall completely silent.
            if (defaultSwitch.Level == TraceLevel.Off)
            {
                defaultSwitch.Level = TraceLevel.Info;
            }

            DefaultLevel = defaultSwitch.Level;
            // Gives plain strings passed as a source the default level without going through
            // InitializeType.
            map.TryAdd(typeof(String), DefaultLevel);
        }

        public static void TraceException(object source, Exception exception)
        {
            // With an empty message, the combined text starts with a newline followed by the
            // exception block.
            TraceException(source: source, ex: exception, message: string.Empty, parameters: Array.Empty<object>());
        }

        /// <summary>
        /// Call this method whenever one wants to trace exceptions. At the moment this trace will
        /// become issued regardless of the trace level.
        /// </summary>
        /// <param name="source">The object which becomes tracing the method.</param>
        /// <param name="ex">The exception which shall be traced.</param>
        /// <param name="message">Message to show.</param>
        /// <param name="parameters">An Object array that contains zero or more objects to format.</param>
        public static void TraceException(object source, Exception ex, string message, params object[] parameters)
        {
            var combinedMessage = message + Environment.NewLine + BuildExceptionTrace(ex);
            // Error is the lowest non-Off level, so this is suppressed only when the source's
            // allowed level is Off.
            TraceObject(source, TraceLevel.Error, combinedMessage, parameters);
        }

        /// <summary>
        /// Generic method for tracing. Each call to it will determine the source-type and find out, 
        /// wether the passed message (level) shall be issued.
        /// </summary>
        /// <param name="source">The object which becomes tracing the method.</param>
        /// <param name="level">Trace level.</param>
        /// <param name="message">The message that shall be written.</param>
        /// <param name="parameters">An Object array that contains zero or more objects to format.</param>
        public static void TraceObject(object source, TraceLevel level, string message, params object[] parameters)
        {
            // Static callers pass a Type itself, and instance callers pass this, so both map to
            // the same cache key.
            Type key = source as Type;
            if (key == null)
            {
                key = source.GetType();
            }
            TraceLevel allowedLevel;
            if (!map.TryGetValue(key, out allowedLevel))
            {
                allowedLevel = InitializeType(key);
            }
            // TraceLevel grows with verbosity (Off=0 through Verbose=4). With an allowed level of
            // Warning (2), Error (1) passes but Info (3) is dropped.
            if (allowedLevel >= level)
            {
                WriteTrace(GetSourceString(source), level, message, parameters);
            }
        }

        /// <summary>
        /// Trace of a complete topic.
        /// </summary>
        /// <param name="source">The object which becomes tracing the method.</param>
        /// <param name="topic">TraceTopicAttribute Name([TraceTopic("TopicName")]</param>
        /// <param name="level">Trace level.</param>
        /// <param name="message">The message that shall be written.</param>
        /// <param name="parameters">Additional parameters to include.</param>
        public static void TraceObjectTopic(object source, string topic, TraceLevel level, string message, object[] parameters)
        {
            // Bypasses the per-type cache and uses the topic's switch directly, with null or empty
            // falling back to "Default".
            TraceLevel allowedLevel = GetTopicLevel(topic);

            if (allowedLevel >= level)
            {
                WriteTrace(GetSourceString(source), level, message, parameters);
            }
        }




        /// <summary>
        /// Trace the stacktrace for a specific exception. Detect recursive exceptions
        /// and give the next level of exceptions.
        /// </summary>
        /// <param name="ex">The occured exception.</param>
        /// <returns>A formatted exception string.</returns>
        public static string BuildExceptionTrace(Exception ex)
        {
            using (var sw = new StringWriter(CultureInfo.InvariantCulture))
            {
                var exceptionHelper = new ExceptionHelper(ex);
                // Each nested exception is indented three spaces further than its outer one: 2, 5,
                // 8 and so on.
                int indent = 2;
                while (exceptionHelper != null)
                {
                    sw.WriteLine();
                    // Pads the header to DisplayWidth. With indent 2 and a 17-character name, it
                    // adds 100-2-17-1 = 80 underscores, giving a 100-character line.
                    sw.WriteLine(Indent(indent: indent, text: "{0} {1}", parameters: new object[] { exceptionHelper.ExceptionName, new string('_', DisplayWidth - indent - exceptionHelper.ExceptionName.Length - 1) }));
                    sw.WriteLine();
                    sw.WriteLine(Indent(indent: indent, text: "{0}", parameters: new object[] { exceptionHelper.ExceptionMessage }));
                    sw.WriteLine();
                    sw.WriteLine(Indent(indent: indent, text: "Assembly: {0}", parameters: new object[] { exceptionHelper.AssemblyName }));
                    sw.WriteLine(Indent(indent: indent, text: "File    : {0} " + "(Line {1})", parameters: new object[] { exceptionHelper.FileName, exceptionHelper.LineNumber }));
                    sw.WriteLine(Indent(indent: indent, text: "Method  : {0}.{1}", parameters: new object[] { exceptionHelper.TypeName, exceptionHelper.MethodName }));
                    sw.WriteLine();
                    sw.WriteLine(Indent(indent: indent, text: "Call Stack  : {0}.{1}", parameters: new object[] { ex.StackTrace, exceptionHelper.MethodName }));
                    sw.WriteLine();
                    exceptionHelper= exceptionHelper.Inner;

                    indent += 3;
                    if (exceptionHelper != null)
                    {
                        // The dash separator plus its indent also totals DisplayWidth characters.
                        sw.WriteLine(Indent(indent: indent, text: new string('-', DisplayWidth - indent)));
                    }
                }

                sw.WriteLine(new string('_', DisplayWidth));

                // Braces become brackets so that the later string.Format in WriteTrace does not
                // read stack-trace text as format placeholders.
                return FixString(sw.ToString());
            }
        }


        #region Helper

        private static string GetPrefix(TraceLevel level)
        {
            return Prefixes[(int)level - 1];
        }

        private static string GetSourceString(object source)
        {
            if (source == null)
            {
                return string.Empty;
            }

            Type type = source as Type;
            if (type != null)
            {
                // A TraceStaticAttribute lets static classes display a chosen name instead of
                // their full type name.
                var attribute = type.GetCustomAttributes(typeof(TraceStaticAttribute), false).Cast<TraceStaticAttribute>().FirstOrDefault();
                if (attribute == null)
                {
                    return type.ToString();
                }

                return attribute.Name;
            }

            // A throwing ToString override must not break tracing, so only the type name is
            // reported.
            try
            {
                return source.ToString();
            }
            catch (Exception)
            {
                return "ToString() failed: " + source.GetType().Name;
            }
        }

        private static TraceLevel GetTopicLevel(string topic)
        {
            if (string.IsNullOrEmpty(topic))
            {
                topic = "Default";
            }

            TraceSwitch @switch;
            // An unknown topic gets a switch with no default value, so its level comes solely from
            // configuration. It is then cached for later lookups.
            if (!switches.TryGetValue(topic, out @switch))
            {
                @switch = new TraceSwitch(topic, string.Empty);
                switches.TryAdd(topic, @switch);
            }

            return @switch.Level;
        }

        private static string Indent(int indent, [Localizable(false)] string text, params object[] parameters)
        {
            return new string(' ', indent) + string.Format(CultureInfo.InvariantCulture, text, parameters);
        }

        private static string FixString(string input)
        {
            return input.Replace('{', '[').Replace('}', ']');
        }

        private static TraceLevel InitializeType(Type sourceType)
        {
            // Inherited attributes count too, and repeated topic names are collapsed before their
            // levels are compared.
            var topics = sourceType.GetCustomAttributes(typeof(TraceTopicAttribute), true).Cast<TraceTopicAttribute>().Select(a => a.Name).Distinct();

            // Untagged types use DefaultLevel. Tagged types start at Off and take the most verbose
            // level among their topics; for example, topics at Warning and Verbose yield Verbose.
            var greatestLevel = topics.Count() == 0 ? DefaultLevel : TraceLevel.Off;
    

            foreach (var topic in topics)
            {
                var topicLevel = GetTopicLevel(topic);
                if (topicLevel > greatestLevel)
                {
                    greatestLevel = topicLevel;
                }
            }

            if (!map.ContainsKey(sourceType))
                map.TryAdd(sourceType, greatestLevel);

            return greatestLevel;
        }


       
        private static void WriteTrace(string sourceName, TraceLevel level, string message, params object[] parameters)
        {

            // Names longer than 30 characters keep their last 29 characters behind a "_" marker,
            // so they fit the 30-wide column of the output format.
            if (sourceName != null && sourceName.Length > 30)
            {
                sourceName = "_" + sourceName.Substring(sourceName.Length - 29);
            }

            var prefix = GetPrefix(level);
            var dateTime = DateTime.Now.ToString("HH:mm:ss.fff", CultureInfo.InvariantCulture);

            string messageText;
            try
            {
                // A message whose placeholders do not match its parameters is still written,
                // marked as a format problem, rather than throwing.
                messageText = string.Format(CultureInfo.InvariantCulture, message, parameters);
            }
            catch (FormatException)
            {
                messageText = "Format problem: " + message;
            }

            // Output goes to whatever listeners Trace has configured. Each line holds the level
            // prefix, the local time to milliseconds, the right-aligned source name and the text.
            Trace.WriteLine(string.Format(CultureInfo.InvariantCulture,"{0} {1}    {2,30} | {3}", prefix, dateTime, sourceName, messageText));
        }


        #endregion
    }
}
