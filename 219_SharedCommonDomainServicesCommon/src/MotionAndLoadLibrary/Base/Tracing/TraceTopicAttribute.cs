using System;

namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Tracing;

/// <summary>
/// Assigns a class to a trace topic; the class traces at the most detailed level of its topics' switches.
/// </summary>
[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
internal sealed class TraceTopicAttribute : Attribute
{
    public TraceTopicAttribute(string name)
    {
        Name = name;
    }

    public string Name { get; }
}

/// <summary>
/// Gives the source name written for traces of a static class (passed to the tracer as its <see cref="Type"/>).
/// </summary>
[AttributeUsage(AttributeTargets.Class, Inherited = false)]
internal sealed class TraceStaticAttribute : Attribute
{
    public TraceStaticAttribute(string name)
    {
        Name = name;
    }

    public string Name { get; }
}
