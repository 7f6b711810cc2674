/*
 * Pairs the raw log arguments with a message built once in the constructor; assigning MessageArgs
 * later leaves Message unchanged.
 */
namespace Siemens.Dalrilin.CableDimensioning.Logger;

public class LogMessageCreatedEventArgs : EventArgs
{
    public LogMessageArgs MessageArgs { get; set; }

    public LogMessage Message { get; }

    public LogMessageCreatedEventArgs(LogMessageArgs args)
    {
        MessageArgs = args;
        Message = new LogMessage(args);
    }
}
