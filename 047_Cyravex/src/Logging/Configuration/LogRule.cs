/*
 * Holds one routing rule: the target that receives entries, the logger name pattern, and optional
 * exact, minimum and maximum levels.
 */
namespace Cyravex.Logging.Configuration
{
    using System;

    public class LogRule
    {
        public LogRule()
        {
        }

        public LogRule(string target, string logger, string logLevel, string minimumLevel, string maximumLevel)
        {
            this.TargetName = target;
            this.LoggerName = logger;

            // Enum.TryParse is case-sensitive here and fails on null or unknown text, which leaves
            // the level unset; "warning" leaves Level null, while "Warning" sets it.
            if (Enum.TryParse(logLevel, out LogTypes level))
            {
                this.Level = level;
            }

            if (Enum.TryParse(minimumLevel, out LogTypes minLevel))
            {
                this.MinimumLevel = minLevel;
            }

            if (Enum.TryParse(maximumLevel, out LogTypes maxLevel))
            {
                this.MaximumLevel = maxLevel;
            }
        }

        public LogTypes? Level { get; set; }

        public string LoggerName { get; set; }

        public LogTypes? MaximumLevel { get; set; }

        public LogTypes? MinimumLevel { get; set; }

        public string TargetName { get; set; }
    }
}
