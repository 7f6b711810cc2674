namespace Shared.Common.DomainModel.Commons.Enums;

/// <summary>
/// Represents the different types of load distribution.
/// </summary>
public enum LoadDistributionType
{
	/// <summary>
	/// None is value 0, the default when no load distribution is set.
	/// </summary>
	None,
	Gantry,
	MainSub,
}
