/*
 * Carries one immutable set of motor requirements of any type T, together with flags for whether
 * it is available, still pending or failed, and a count of motors.
 */
namespace Desktop.Motor.UI.Backend.Interfaces.Common;

public class RequirementsForMotorInformation<T>
{
	/// <summary>
	/// Nothing is checked: each flag is stored as given, so several can be true at once, and the
	/// count is not checked against any range.
	/// </summary>
	public RequirementsForMotorInformation(bool motorRequirementsAvailable, bool pending, bool errorOccurred, T requirementsForMotor,
		bool isLoadCharacteristicOrConstantLoad, int countOfMotors)
	{
		RequirementsForMotorAvailable = motorRequirementsAvailable;
		Pending = pending;
		ErrorOccurred = errorOccurred;
		RequirementsForMotor = requirementsForMotor;
		IsLoadCharacteristicOrConstantLoad = isLoadCharacteristicOrConstantLoad;
		CountOfMotors = countOfMotors;
	}

	public bool RequirementsForMotorAvailable { get; }

	public bool Pending { get; }

	public bool ErrorOccurred { get; }

	public T RequirementsForMotor { get; }

	public bool IsLoadCharacteristicOrConstantLoad { get; }

	public int CountOfMotors { get; }
}
