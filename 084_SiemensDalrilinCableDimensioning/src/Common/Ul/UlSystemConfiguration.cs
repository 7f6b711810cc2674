namespace Siemens.Dalrilin.CableDimensioning.Common.Ul;

/// <summary>
/// The default value is SolidlyGroundedWye; None must be set explicitly.
/// </summary>
public enum UlSystemConfiguration
{
  SolidlyGroundedWye,

  CornerGroundedDelta,

  UngroundedWye,

  UngroundedDelta,

  None, // new element in this Frontend UlSystemConfiguration

  // Values that the control-panel part 085 uses.
  DeltaDelta,
  StarDelta,
  StarStarGrounded,
  StarStarWYE,
  DC,
}
