/*
 * Kind of control supply voltage; None comes last, so AC is the default.
 */
namespace Siemens.Dalrilin.CableDimensioning.Common;

public enum ControlSupplyVoltageType
{
  AC,
  DC,
  ACDC,
  None
}
