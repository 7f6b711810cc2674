// Missing from the first commit: marks a class whose calls are logged with class name and timing (the V120 AutomationML import converters carry it).
using System;

namespace Cyravex.SelectionTool.Platform.Logging;

[AttributeUsage(AttributeTargets.Class, Inherited = false)]
public sealed class WithLoggingAttribute : Attribute
{
    public bool ClassNameAndTimingLoggingEnabled { get; set; }
}
