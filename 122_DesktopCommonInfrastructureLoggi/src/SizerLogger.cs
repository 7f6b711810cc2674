/*
 * Adapts the ISizerLogger interface onto a PluginLogger supplied at construction. Each level
 * method forwards its message, and its exception if one is given, to the matching method of that
 * logger, adding no formatting, filtering or state of its own.
 */
namespace Desktop.Common.Infrastructure.Logging;

using System;
using Cyravex.Plugin;
using Siemens.Sizer.Logging.Interfaces;

/// <summary>
/// Tst implementation of logger interface
/// </summary>
public class SizerLogger : ISizerLogger
{
    /// <summary>
    /// The one logger that every method below delegates to; it is set once in the constructor.
    /// </summary>
    private PluginLogger _tstLogger;

    /// <summary>
    /// Initializes a new instance of the <see cref="SizerLogger"/> class
    /// </summary>
    public SizerLogger(PluginLogger tstLogger)
    {
        // Stored as given with no check, so a null argument only shows up when the first log
        // method is called.
        _tstLogger = tstLogger;
    }

    /// <inheritdoc />
    public void Debug(string message)
    {
        _tstLogger.Debug(message);
    }

    /// <inheritdoc />
    public void Debug(Exception exception, string message)
    {
        // The exception overloads pass the exception and message through in the same order the
        // wrapped logger takes them.
        _tstLogger.Debug(exception, message);
    }

    /// <inheritdoc />
    public void Error(string message)
    {
        _tstLogger.Error(message);
    }

    /// <inheritdoc />
    public void Error(Exception exception, string message)
    {
        _tstLogger.Error(exception, message);
    }

    /// <inheritdoc />
    public void Fatal(string message)
    {
        _tstLogger.Fatal(message);
    }

    /// <inheritdoc />
    public void Fatal(Exception exception, string message)
    {
        _tstLogger.Fatal(exception, message);
    }

    /// <inheritdoc />
    public void Info(string message)
    {
        _tstLogger.Info(message);
    }

    /// <inheritdoc />
    public void Info(Exception exception, string message)
    {
        _tstLogger.Info(exception, message);
    }

    /// <inheritdoc />
    public void Trace(string message)
    {
        _tstLogger.Trace(message);
    }

    /// <inheritdoc />
    public void Trace(Exception exception, string message)
    {
        _tstLogger.Trace(exception, message);
    }

    /// <inheritdoc />
    public void Warning(string message)
    {
        // The interface's Warning level maps onto the wrapped logger's Warn method, the only level
        // whose name differs.
        _tstLogger.Warn(message);
    }

    /// <inheritdoc />
    public void Warning(Exception exception, string message)
    {
        _tstLogger.Warn(exception, message);
    }
}
