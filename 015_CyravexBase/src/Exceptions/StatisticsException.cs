/*
 * Separate exception type, so catch blocks can tell these errors apart by type.
 */
using System;

namespace Cyravex.Base.Exceptions;

public class StatisticsException : Exception
{
    public StatisticsException() { }
    
    /// <summary>
    /// A null message is accepted, as the nullable parameter shows.
    /// </summary>
    public StatisticsException(string? message) : base(message) { }

    public StatisticsException(string? message, Exception? inner) : base(message, inner) { }
}
