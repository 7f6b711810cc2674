/*
 * Captures the type name, the message and the first stack frame's origin of an exception at
 * construction. It repeats this for each inner exception, giving a chain of helpers linked through
 * Inner.
 */
using System;
using System.Diagnostics;

namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Tracing;

/// <summary>
/// Reads the origin (assembly, file, line, type, method) of an exception and of its inner exceptions for tracing.
/// </summary>
internal sealed class ExceptionHelper
{
    public ExceptionHelper(Exception exception)
    {
        ExceptionName = exception.GetType().Name;
        ExceptionMessage = exception.Message;

        var frame = new StackTrace(exception, true).GetFrame(0);
        var method = frame?.GetMethod();
        TypeName = method?.DeclaringType?.FullName ?? string.Empty;
        MethodName = method?.Name ?? string.Empty;
        AssemblyName = method?.DeclaringType?.Assembly.GetName().Name ?? string.Empty;
        FileName = frame?.GetFileName() ?? string.Empty;
        LineNumber = frame?.GetFileLineNumber() ?? 0;

        if (exception.InnerException != null)
            Inner = new ExceptionHelper(exception.InnerException);
    }

    public string ExceptionName { get; }

    public string ExceptionMessage { get; }

    public string AssemblyName { get; }

    public string FileName { get; }

    public int LineNumber { get; }

    public string TypeName { get; }

    public string MethodName { get; }

    public ExceptionHelper Inner { get; }
}
