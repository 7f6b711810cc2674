using System;
using System.Text;

namespace Cyravex.TstCloud.Framework.Logging {
    /// <summary>A log entry that can be rendered to a ticket</summary>
    public class LogRenderEntry {
        /// <summary>Creates a new instance of the <see cref="LogRenderEntry" /> class.</summary>
        /// <param name="level">Level of the log entry</param>
        /// <param name="threadId">ID of the logging thread</param>
        /// <param name="sessionId">ID of the session the log originates from</param>
        /// <param name="url">URL of the web page the log originates from</param>
        /// <param name="user">Name of the user the log originates from</param>
        /// <param name="browser">Browser the log originates from</param>
        /// <param name="logger">ID of the logging unit</param>
        /// <param name="logTrace">Stacktrace of the error - can be NULL.</param>
        /// <param name="message">Message of the log entry</param>
        public LogRenderEntry(string level, string threadId, string sessionId, string url,
            string user, string browser, string logger, string logTrace, string message) {
            Level = level;
            ThreadId = threadId;
            SessionId = sessionId;
            Url = url;
            User = user;
            Browser = browser;
            Logger = logger;
            LogTrace = logTrace;
            Message = message;
            // The timestamp is taken when the entry is built, not when the event happened, and is
            // always UTC. It stays settable, so a caller can overwrite it with the time of the
            // original event.
            CreationDateTime = DateTime.UtcNow;
        }

        /// <summary>Browser the log originates from</summary>
        public string Browser { get; }

        /// <summary>Timestamp of the log entry in UTC</summary>
        public DateTime CreationDateTime { get; set; }

        /// <summary>Level of the log entry</summary>
        public string Level { get; }

        /// <summary>ID of the logging unit</summary>
        public string Logger { get; }

        /// <summary>Stacktrace of the error - can be NULL.</summary>
        public string LogTrace { get; }

        /// <summary>Message of the log entry</summary>
        public string Message { get; }

        /// <summary>ID of the session the log originates from</summary>
        public string SessionId { get; }

        /// <summary>ID of the logging thread</summary>
        public string ThreadId { get; }

        /// <summary>URL of the web page the log originates from</summary>
        public string Url { get; }

        /// <summary>Name of the user the log originates from</summary>
        public string User { get; }

        /// <summary>Returns as string representation of the log render entry</summary>
        public override string ToString() {
            StringBuilder strBuilder = new StringBuilder();
            // Each field sits on its own line under a fixed label, using the server's
            // Environment.NewLine. The text therefore uses CRLF or LF depending on the host
            // platform.
            strBuilder.Append("Level: " + Level + Environment.NewLine);
            strBuilder.Append("Thread ID: " + ThreadId + Environment.NewLine);
            strBuilder.Append("Session ID: " + SessionId + Environment.NewLine);
            strBuilder.Append("URL: " + Url + Environment.NewLine);
            strBuilder.Append("User: " + User + Environment.NewLine);
            strBuilder.Append("Browser: " + Browser + Environment.NewLine);
            strBuilder.Append("Logger: " + Logger + Environment.NewLine);
            // A null trace adds nothing after the label, so the "LogTrace:" line is still written.
            // Every label is always present, which keeps the line layout the same for every entry.
            strBuilder.Append("LogTrace: " + LogTrace + Environment.NewLine);
            // The message comes last with no trailing newline, so a message that spans several
            // lines cannot shift the labelled lines above it.
            strBuilder.Append("Message: " + Message);
            return strBuilder.ToString();
        }
    }
}
