using System;

namespace Cyravex.Base.Tasks;

/// <summary>
/// Wraps a fault of a background task for the log, naming the instance that started it.
/// </summary>
public class TaskException : Exception
{
    public TaskException(string message, Exception inner) : base(message, inner) { }
}
