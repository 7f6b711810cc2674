namespace Shared.Common.DomainModel.Commons.Enums;

/// <summary>
/// Represents the temperature class.
/// </summary>
public enum TemperatureClass
{
	/// <summary>
	/// Values are not contiguous, so casting an arbitrary int can yield an undefined member.
	/// </summary>
	UNKNOWN = 0,
	B80K = 130,
	F105K = 155,
	H130K = 180,
}
