/*
 * Carries two init-only flags for an axis: IsUnderMultiAxis and IsCuaAxis.
 */
namespace Shared.Axis.DomainModel.PortfolioStateMachine;

public record AxisModifiers
{
    public bool IsUnderMultiAxis { get; init; }

    public bool IsCuaAxis { get; init; }
}
