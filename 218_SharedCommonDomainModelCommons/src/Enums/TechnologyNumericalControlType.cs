namespace Shared.Common.DomainModel.Commons.Enums;

/// <summary>
/// Represents the type of numerical control.
/// </summary>
public enum TechnologyNumericalControlType
{
	/// <summary>
	/// There is no Any member, so CNCSolution, at value 0, is the default.
	/// </summary>
	CNCSolution,
	MachineSolutuionCustomizedUserInterface,
	HighlyProductiveMachineTools,
}
