namespace Shared.Common.DomainModel.Commons.Enums;

/// <summary>
/// Represents the motor motor solution.
/// </summary>
public enum MotorSolution
{
	/// <summary>
	/// The motor is connected to the mains and combined with the converter.
	/// </summary>
	MainsMotorAtConverter,

	/// <summary>
	/// The servo motor is the motor svolution.
	/// </summary>
	Servo,

	/// <summary>
	/// The converter duty motor is the motor svolution.
	/// </summary>
	ConverterDutyMotor,

	/// <summary>
	/// The motor is a compact power motor spindle.
	/// </summary>
	SpindleCompact,

	/// <summary>
	/// The motor is a high power motor (duty A) motor spindle.
	/// </summary>
	SpindleBuiltIn,

	/// <summary>
	/// The motor is a build-in torque motor.
	/// </summary>
	TorqueComplete,

	/// <summary>
	/// The motor is a fully assambeled torque motor.
	/// </summary>
	TorqueBuiltin,

	/// <summary>
	/// The motor is a linear motor.
	/// </summary>
	Linear,

	/// <summary>
	/// The motor is an alien motor solution.
	/// </summary>
	Alien,

	/// <summary>
	/// The motor is a extra-low-voltage brushless motor.
	/// </summary>
	ExtraLowVoltageBrushless,

	/// <summary>
	/// The motor is a reluctance motor.
	/// </summary>
	Rm,

	// drive system (motor with integrated converter) and the invalid marker, as 255 MotorData / GearboxDescriptorFactory use them
	DriveSystem,

	MotorSolutionInvalid,

	// Axes without a real motor (125's migration from 2023_10 keeps their brake value as it is).
	NoMotor,
	IdleMotor,

	// The standalone solutions that 125's migration from 2025_10 aligns between axis and motor.
	Standalone2021One,
	Standalone2025Two,
}
