/*
 * Each method forwards its source, message and format parameters to Tracer unchanged, adding only
 * a fixed TraceLevel. No formatting or filtering happens at this level.
 */
using System;
using System.Diagnostics;

namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Tracing;

/// <summary>
/// Trace calls on any source object (or a <see cref="Type"/> for static code), passed to <see cref="Tracer"/>.
/// </summary>
internal static class TraceExtensions
{
    /// <summary>
    /// A call whose first argument after the source is an Exception binds to this overload, not to
    /// the params form below. The exception therefore reaches TraceException instead of being
    /// formatted as a message parameter.
    /// </summary>
    public static void TraceError(this object source, Exception exception, string message, params object[] parameters)
    {
        Tracer.TraceException(source, exception, message, parameters);
    }

    public static void TraceError(this object source, string message, params object[] parameters)
    {
        Tracer.TraceObject(source, TraceLevel.Error, message, parameters);
    }

    public static void TraceWarning(this object source, string message, params object[] parameters)
    {
        Tracer.TraceObject(source, TraceLevel.Warning, message, parameters);
    }

    public static void TraceInfo(this object source, string message, params object[] parameters)
    {
        Tracer.TraceObject(source, TraceLevel.Info, message, parameters);
    }

    public static void TraceVerbose(this object source, string message, params object[] parameters)
    {
        Tracer.TraceObject(source, TraceLevel.Verbose, message, parameters);
    }
}
