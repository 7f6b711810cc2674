/*
 * One log record holding its text, time, level, thread and source name.
 */
namespace Cyravex.Logging
{
    using System;

    public class Log
    {
        public string LogText { get; set; }

        public DateTime LogTime { get; set; }

        public LogTypes LogType { get; set; }

        public int ThreadId { get; set; }

        public string ThreadName { get; set; }

        public string Logger { get; set; }

        public override string ToString()
        {
            var thread = this.ThreadId.ToString();
            if (!string.IsNullOrWhiteSpace(this.ThreadName))
            {
                thread += " " + this.ThreadName;
            }

            // Produces for example "[time] (12 Worker) \tWarning \tDisk full"; the thread name is
            // added only when non-blank, and Logger is not included.
            return $"[{this.LogTime}] ({thread}) \t{this.LogType} \t{this.LogText}";
        }
    }
}
