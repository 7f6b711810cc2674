namespace Shared.Common.DomainModel.Commons.Enums;

/// <summary>
/// Represents the safety integrity level.
/// </summary>
public enum SILLevel
{
	/// <summary>
	/// None is implicitly 0, so value 1 stays unused below SIL2.
	/// </summary>
	None,
	SIL2 = 2, // 2 is explicitly used to fulfill the requirements in SafetyIntegration database.
	SIL3 = 3, // 3 is explicitly used to fulfill the requirements in SafetyIntegration database.
}
