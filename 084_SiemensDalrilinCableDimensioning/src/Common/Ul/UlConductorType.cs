/*
 * Copper conductor coating choice, with NotApplicable last instead of a None.
 */
namespace Siemens.Dalrilin.CableDimensioning.Common.Ul;

public enum UlConductorType
{
  UncoatedCopper,
  
  CoatedCopper,

  NotApplicable
}
