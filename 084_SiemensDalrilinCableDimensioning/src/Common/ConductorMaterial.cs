namespace Siemens.Dalrilin.CableDimensioning.Common;

/// <summary>
/// None is the default and counts as an error.
/// </summary>
public enum ConductorMaterial
{
  None, //nothing selected ---> Error

  Copper,

  Alu,
}
