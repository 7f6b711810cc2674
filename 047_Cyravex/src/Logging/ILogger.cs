/*
 * Logging contract for callers: one method per severity, each taking text or an exception plus the
 * source object, along with a LogPath property and disposal.
 */
namespace Cyravex.Logging
{
    using System;

    public interface ILogger : IDisposable
    {
        string LogPath { get; }

        void Error(Exception exception, object classInstance);

        void Error(string exceptionText, object classInstance);

        void Fatal(Exception exception, object classInstance);

        void Info(string infoText, object classInstance);

        void Info(Exception exception, object classInstance);

        void Security(string infoText, object classInstance);

        void Warning(string warningText, object classInstance);

        void Warning(Exception exception, object classInstance);
    }
}
