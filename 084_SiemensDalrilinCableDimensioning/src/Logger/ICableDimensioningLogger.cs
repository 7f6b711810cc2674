/*
 * Logging contract with a Log method and a LogMessageCreated event for subscribers.
 */
using System;

namespace Siemens.Dalrilin.CableDimensioning.Logger;

public interface ICableDimensioningLogger
{
  event EventHandler<LogMessageCreatedEventArgs> LogMessageCreated;

  void Log(LogMessageArgs args);
}
