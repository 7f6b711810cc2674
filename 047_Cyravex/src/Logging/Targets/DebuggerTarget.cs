/*
 * Target registered as "debugger"; it hands its properties to the base class, and its Log method
 * writes nothing.
 */
namespace Cyravex.Logging.Targets
{
    using System.Collections.Generic;

    internal class DebuggerTarget : LogTargetBase
    {
        public DebuggerTarget(IReadOnlyDictionary<string, string> rawProperties) : base(rawProperties) { }

        public override void Log(Log entry)
        {
        }
    }
}
