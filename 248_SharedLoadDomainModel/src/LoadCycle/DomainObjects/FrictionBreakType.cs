namespace Shared.Load.DomainModel.LoadCycle.DomainObjects;

/// <summary>
/// Values of <see cref="Load.FrictionInBreak"/>: 0 when friction does not act while braking,
/// 1 when it does (the load cycle editor stores its check box so).
/// </summary>
public static class FrictionBreakType
{
    public const int NoBreak = 0;
}
