namespace Cyravex.Business.ValueObjects
{
  /// <summary>
  /// The value equals the conductor count, for example ThreeConductors is 3; there is no 0 member.
  /// </summary>
  public enum PlugType
  {
    OneConductor = 1,
    TwoConductors = 2,
    ThreeConductors = 3,

    // Members that 016 uses (another version of this enum); added after the existing ones.
    Aux
}
}
