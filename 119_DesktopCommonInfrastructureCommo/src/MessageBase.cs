using System;

namespace Desktop.Common.Infrastructure.Commons;

/// <summary>
/// Base class for all SIZER messages
/// </summary>
public abstract class MessageBase
{
    /// <summary>
    /// The dispatch time is taken once, at construction, from the local clock, so it records when
    /// the message was created, not when it was handled.
    /// </summary>
    protected MessageBase()
    {
        DispatchTime = DateTime.Now;
    }

    /// <summary>
    /// Gets the time with which the message was dispatched
    /// </summary>
    public DateTime DispatchTime { get; }
}
