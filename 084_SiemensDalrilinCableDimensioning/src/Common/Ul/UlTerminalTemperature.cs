/*
 * Terminal temperature ratings whose numeric values equal degrees Celsius; None is 0.
 */
namespace Siemens.Dalrilin.CableDimensioning.Common.Ul;

public enum UlTerminalTemperature
{
  None,

  Celsius60 = 60,

  Celsius75 = 75,

  Celsius90 = 90
}
