namespace Siemens.Sizer.Logging.Interfaces;

using System;

/// <summary>
/// Logger of one context: writes a message, optionally with an exception, at one of six levels.
/// Implemented by Desktop.Common.Infrastructure.Logging.SizerLogger.
/// </summary>
public interface ISizerLogger
{
    void Trace(string message);

    void Trace(Exception exception, string message);

    void Debug(string message);

    void Debug(Exception exception, string message);

    void Info(string message);

    void Info(Exception exception, string message);

    void Warning(string message);

    void Warning(Exception exception, string message);

    void Error(string message);

    void Error(Exception exception, string message);

    void Fatal(string message);

    void Fatal(Exception exception, string message);
}
