namespace HydraForSizerApi;
/// <summary>
/// Each severity has one overload that takes only a message and one that also takes an exception.
/// </summary>
public interface IHydraLogger
{
    // Log a message with severity level DEBUG
    void Debug(string message);
    // Log a message with severity level DEBUG
    void Debug(Exception exception, string message);
    // Log a message with severity level ERROR
    void Error(string message);
    // Log a message with severity level ERROR
    void Error(Exception exception, string message);
    // Log a message with severity level FATAL
    void Fatal(string message);
    // Log a message with severity level FATAL
    void Fatal(Exception exception, string message);
    // Log a message with severity level INFO
    void Info(string message);
    // Log a message with severity level INFO
    void Info(Exception exception, string message);
    // Log a message with severity level TRACE
    void Trace(string message);
    // Log a message with severity level TRACE
    void Trace(Exception exception, string message);
    // Log a message with severity level WARNING
    void Warning(string message);
    // Log a message with severity level WARNING
    void Warning(Exception exception, string message);
}
