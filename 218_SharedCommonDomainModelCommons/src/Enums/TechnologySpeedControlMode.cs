namespace Shared.Common.DomainModel.Commons.Enums;

/// <summary>
/// Represents the speed control mode.
/// </summary>
public enum TechnologySpeedControlMode
{
	/// <summary>
	/// Any is value 0, the default when no speed control mode is chosen.
	/// </summary>
	Any,
	FrequencyControlled,
	SensorlessSpeedControl,
	SpeedControlWithEncoder,
	SpeedControlWithEncoderVector,
	SpeedControlWithEncoderServo,
}
