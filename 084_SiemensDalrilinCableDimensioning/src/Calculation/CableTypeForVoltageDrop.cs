/*
 * Lists cable arrangements used for voltage drop; None is the default value.
 */
namespace Siemens.Dalrilin.CableDimensioning.Calculation;

public enum CableTypeForVoltageDrop
{
  None,
  MultiConductorCableTypeA,
  MultiConductorCableTypeB,
  BundledTypeA,
  BundledTypeB,
  InRowWithoutSpace,
  InRowWithSpace
}
