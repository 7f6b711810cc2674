namespace Siemens.Dalrilin.CableDimensioning.Common;

/// <summary>
/// The default is InsideBeforeContactor; there is no None member.
/// </summary>
public enum Section
{
  InsideBeforeContactor,

  InsideAfterContactor,

  Outside,

  Complete,

  // UL sections: inside the cabinet and intermediate; the CPD product names the main circuit
  // inside the cabinet "ToPower".
  Inside,

  Intermediate,

  ToPower = Inside
}
