using Cyravex.TstCloud.Business;

namespace Cyravex.TstCloud.Framework.Logging {
    /// <summary>A log entry with the corresponding ticket stored in the queue.</summary>
    public class QueuedLogEntry {
        /// <summary>Creates a new instance of the <see cref="QueuedLogEntry" /> class.</summary>
        /// <param name="logEntry">The log entry to store</param>
        /// <param name="ticket">The ticket the log entry is stored in</param>
        public QueuedLogEntry(LogRenderEntry logEntry, Ticket ticket) {
            // Both references are kept exactly as passed, with no null check. This lets an entry
            // be queued before its ticket is set, and later changes to either object show through
            // here.
            LogEntry = logEntry;
            Ticket = ticket;
        }

        /// <summary>The log entry</summary>
        public LogRenderEntry LogEntry { get; }

        /// <summary>The ticket the log entry is stored in</summary>
        public Ticket Ticket { get; }
    }
}
