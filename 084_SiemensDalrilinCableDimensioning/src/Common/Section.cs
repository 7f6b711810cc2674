namespace Siemens.Dalrilin.CableDimensioning.Common;

/// <summary>
/// The default is InsideBeforeContactor; there is no None member.
/// </summary>
public enum Section
{
  InsideBeforeContactor,

  InsideAfterContactor,

  Outside,

  Complete
}
