/*
 * Gathers log entries from any calling thread into a concurrent queue, and one background thread
 * writes them to the named targets whose rules match. The configuration provider fills the rule
 * list and target map in the constructor, before that thread starts, so configured rules and
 * targets are in place before the first entry is processed. Each public log method builds a Log on
 * the caller's thread, so time and thread identity come from there, then enqueues it and signals
 * the event. Close stops the loop, wakes the thread and waits while it drains the queue.
 */
namespace Cyravex.Logging
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Threading;

    using Cyravex.Logging.Configuration;
    using Cyravex.Logging.Targets;

    public class ConfigurableLogger : IConfigurableLogger
    {
        /// <summary>
        /// Auto-reset, so each Set wakes the thread once; several enqueues between wakes are all
        /// handled by a single drain.
        /// </summary>
        private readonly AutoResetEvent _logEvent = new AutoResetEvent(false);

        private readonly Thread _logThread;

        private readonly ConcurrentQueue<Log> _logQueue = new ConcurrentQueue<Log>();

        private readonly List<LogRule> _rules = new List<LogRule>();

        private readonly Dictionary<string, ILogTarget> _targets = new Dictionary<string, ILogTarget>();

        /// <summary>
        /// Volatile so the background loop sees the false written by Close.
        /// </summary>
        private volatile bool _isRunning = true;

        public ConfigurableLogger(ILogConfigurationProvider configurationProvider)
        {
            configurationProvider.ConfigureLogger(this);
            this._logThread = new Thread(this.LogThreadMain) { IsBackground = true };
            this._logThread.Start();
        }

        public void Close()
        {
            this._isRunning = false;
            this._logEvent.Set();
            this._logThread.Join();
        }

        private static Log ConstructLogEntry(LogTypes logType, string logMessage, object classInstance)
        {
            // A string argument becomes the logger name itself; any other object gives its runtime
            // type's full name, which rule patterns are matched against.
            var posTypeName = (classInstance as string) ?? classInstance.GetType().FullName;
            var entry = new Log
            {
                LogText = logMessage,
                LogTime = DateTime.Now,
                LogType = logType,
                ThreadId = Thread.CurrentThread.ManagedThreadId,
                ThreadName = Thread.CurrentThread.Name,
                Logger = posTypeName
            };
            return entry;
        }

        private static Log ConstructLogEntry(LogTypes logType, Exception logMessage, object classInstance)
        {
            // Despite its name, this flag is false only during the first callback invocation.
            // Every later invocation adds three spaces of indent and an InnerException header
            // before its fields.
            var firstException = false;
            var indent = new StringBuilder();
            var text = ExceptionHelper.CreateExceptionDetails(
                    logMessage,
                    (exception, sb) =>
                        {
                            if (firstException)
                            {
                                indent.Append("   ");
                                sb.AppendLine($"{indent}InnerException:");
                                sb.AppendLine($"{indent}===============");
                            }

                            sb.AppendLine($"Message:    {exception.Message}".Indent(indent.ToString()));
                            sb.AppendLine($"Source:     {exception.Source}".Indent(indent.ToString()));
                            sb.AppendLine($"StackTrace: {exception.StackTrace}".Indent(indent.ToString()));
                            sb.AppendLine($"TargetSite: {exception.TargetSite}".Indent(indent.ToString()));

                            sb.AppendLine();
                            firstException = true;
                        });
            return ConstructLogEntry(logType, text, classInstance);
        }

        private void EnqueueEntry(Log entry)
        {
            this._logQueue.Enqueue(entry);
            this._logEvent.Set();
        }

        /// <summary>
        /// Each wake drains the whole queue. After Close clears the flag and signals, the loop
        /// exits and the final drain writes entries queued before shutdown.
        /// </summary>
        private void LogThreadMain()
        {
            while (this._isRunning)
            {
                this._logEvent.WaitOne();
                this.ProcessPendingEntries();
            }

            this.ProcessPendingEntries();
        }

        private bool MatchesName(string pattern, string name)
        {
            if (string.IsNullOrWhiteSpace(pattern))
            {
                return true;
            }

            // Escaping makes dots and other regex characters literal, then the escaped wildcards
            // are restored. "Cyravex.*" becomes "^Cyravex\..*$", which matches
            // "Cyravex.Logging.Logger" but not "Other.Cyravex". A blank pattern matches every
            // name.
            var namePattern = Regex.Escape(pattern);
            namePattern = namePattern.Replace(@"\*", ".*").Replace(@"\?", ".");
            namePattern = "^" + namePattern + "$";
            var regex = new Regex(namePattern);
            return regex.IsMatch(name);
        }

        /// <summary>
        /// Level requires an exact match, while MinimumLevel and MaximumLevel are inclusive bounds
        /// compared by enum order. Unset bounds impose nothing, and the name pattern is checked
        /// last.
        /// </summary>
        private bool MatchesRule(LogRule rule, Log entry)
        {
            if (rule.Level.HasValue)
            {
                if (entry.LogType != rule.Level.Value)
                {
                    return false;
                }
            }

            if (rule.MinimumLevel.HasValue)
            {
                if (entry.LogType < rule.MinimumLevel.Value)
                {
                    return false;
                }
            }

            if (rule.MaximumLevel.HasValue)
            {
                if (entry.LogType > rule.MaximumLevel.Value)
                {
                    return false;
                }
            }

            return this.MatchesName(rule.LoggerName, entry.Logger);
        }

        private void ProcessEntry(Log entry)
        {
            // Records target names already written, so a target gets an entry at most once even
            // when several rules name it; rules are checked in the order they were added.
            var processedTargets = new HashSet<string>();
            foreach (var rule in this._rules)
            {
                if (string.IsNullOrEmpty(rule.TargetName))
                {
                    continue;
                }

                if (processedTargets.Contains(rule.TargetName))
                {
                    continue;
                }

                if (!this.MatchesRule(rule, entry))
                {
                    continue;
                }

                ILogTarget target;
                if (!this._targets.TryGetValue(rule.TargetName, out target))
                {
                    continue;
                }

                // The name is recorded only after a successful write, so if the target throws, a
                // later matching rule for that target tries again. Swallowing the exception keeps
                // one failing target from stopping the rest or escaping the background thread.
                try
                {
                    target.Log(entry);
                    processedTargets.Add(rule.TargetName);
                }
                catch { }
            }
        }

        private void ProcessPendingEntries()
        {
            while (this._logQueue.TryDequeue(out var pendingEntry))
            {
                this.ProcessEntry(pendingEntry);
            }
        }

        public void Error(string exceptionText, object classInstance)
        {
            var entry = ConstructLogEntry(LogTypes.Error, exceptionText, classInstance);
            this.EnqueueEntry(entry);
        }

        public void Error(Exception exception, object classInstance)
        {
            var entry = ConstructLogEntry(LogTypes.Error, exception, classInstance);
            this.EnqueueEntry(entry);
        }

        public void Fatal(Exception exception, object classInstance)
        {
            var entry = ConstructLogEntry(LogTypes.Fatal, exception, classInstance);
            this.EnqueueEntry(entry);
        }

        public void Info(string infoText, object classInstance)
        {
            var entry = ConstructLogEntry(LogTypes.Information, infoText, classInstance);
            this.EnqueueEntry(entry);
        }

        public void Info(Exception exception, object classInstance)
        {
            var entry = ConstructLogEntry(LogTypes.Information, exception, classInstance); 
            this.EnqueueEntry(entry);
        }

        public void Security(string infoText, object classInstance)
        {
            var entry = ConstructLogEntry(LogTypes.Security, infoText, classInstance);
            this.EnqueueEntry(entry);
        }

        public void Warning(string warningText, object classInstance)
        {
            var entry = ConstructLogEntry(LogTypes.Warning, warningText, classInstance);
            this.EnqueueEntry(entry);
        }

        public void Warning(Exception exception, object classInstance)
        {
            var entry = ConstructLogEntry(LogTypes.Warning, exception, classInstance);
            this.EnqueueEntry(entry);
        }

        public string LogPath
        {
            get { throw new InvalidOperationException(); }
        }

        /// <summary>
        /// Close runs first so the thread has finished waiting on the event before it is disposed.
        /// </summary>
        public void Dispose()
        {
            this.Close();
            this._logEvent?.Dispose();
        }

        /// <summary>
        /// A name that already exists has its earlier target replaced.
        /// </summary>
        public void AddTarget(ILogTarget target, string name)
        {
            this._targets[name] = target;
        }

        public void AddRule(LogRule rule)
        {
            this._rules.Add(rule);
        }
    }
}
