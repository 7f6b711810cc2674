namespace Siemens.Dalrilin.CableDimensioning.Common;

/// <summary>
/// None is the default, and each member's numeric value equals its pole count.
/// </summary>
public enum PoleCount
{
  None, //nothing selected ---> Error

  One,

  Two,

  Three
}
