/*
 * Target registered as "console" that writes each entry's formatted ToString line to standard
 * output; it reads no properties.
 */
namespace Cyravex.Logging.Targets
{
    using System;
    using System.Collections.Generic;

    internal class ConsoleTarget : LogTargetBase
    {
        public ConsoleTarget(IReadOnlyDictionary<string, string> rawProperties)
        :base(rawProperties)
        {
        }

        public override void Log(Log entry)
        {
            Console.WriteLine(entry.ToString());
        }
    }
}
