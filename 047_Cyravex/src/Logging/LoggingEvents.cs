/*
 * Declares a delegate type for handlers that receive a signature and a message.
 */
namespace Cyravex.Logging
{
    public class LoggingEvents
    {
        public delegate void LoggingEvent(string signature, string message);
    }
}
