namespace Siemens.Dalrilin.CableDimensioning.Common;

/// <summary>
/// None is the default and counts as an error.
/// </summary>
public enum CurrentReturnLine
{
  None, //nothing selected ---> Error

  N,

  PE,

  PEN
}
