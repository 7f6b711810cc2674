namespace Shared.Common.DomainModel.Commons.Enums;

/// <summary>
/// Enumeration that defines the level of safety required for determining the actual state of a system.
/// </summary>
public enum SafetyActualValueSensing
{
	/// <summary>
	/// Explicit values rise with the number of encoders used, from none to two.
	/// </summary>
	None = 0,
	WithoutEncoder = 1,
	SingleEncoderSystem = 2,
	DoubleEncoderSystem = 3,
}
