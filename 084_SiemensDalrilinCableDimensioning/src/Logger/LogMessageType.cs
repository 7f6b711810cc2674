/*
 * Severity levels for log messages, ordered from Info to CriticalError.
 */
namespace Siemens.Dalrilin.CableDimensioning.Logger;

public enum LogMessageType
{
  Info,
  Warning,
  Error,
  CriticalError
}
