namespace Siemens.Dalrilin.CableDimensioning.Logger;

internal class CableDimensioningLogger : ICableDimensioningLogger
{
    /// <summary>
    /// Creates thread safe copies of the handler before raising the specified event.
    /// Concurrency within the copied instance should be handled outside of this scope.
    /// </summary>
    public event EventHandler<LogMessageCreatedEventArgs>? LogMessageCreated;

    /// <inheritdoc />
    public void Log(LogMessageArgs args)
    {
        var eventArgs = new LogMessageCreatedEventArgs(args);
        OnLogMessageCreated(eventArgs);
    }

    private void OnLogMessageCreated(LogMessageCreatedEventArgs e)
    {
        // The null-conditional read takes the delegate once, so a handler detaching between check
        // and call causes no null reference.
        LogMessageCreated?.Invoke(this, e);
    }
}
