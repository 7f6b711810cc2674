namespace Siemens.Dalrilin.CableDimensioning.Common;

/// <summary>
/// None is the default and counts as an error.
/// </summary>
public enum IECInstallationMethod
{
  None, //nothing selected ---> Error

  B1,

  B2,

  C,

  E
}
