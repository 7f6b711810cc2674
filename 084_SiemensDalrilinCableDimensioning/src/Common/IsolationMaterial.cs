namespace Siemens.Dalrilin.CableDimensioning.Common;

/// <summary>
/// None is the default and counts as an error.
/// </summary>
public enum IsolationMaterial
{
  None, //nothing selected ---> Error

  PVC,

  Rubber,

  SiR, // aka silicone

  XLPE, //aka VPE

  EPR//aka EPDM
}
