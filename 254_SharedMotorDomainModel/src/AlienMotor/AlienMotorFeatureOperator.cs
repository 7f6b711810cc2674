/*
 * Answers, for each optional feature (output pulse frequency, maximum induced-voltage speed limit,
 * power connection, signal connection), whether it is available and whether it is active. Active
 * always means available and also selected by the caller. Only the speed-limit feature depends on
 * the technology: it is available just for technologies whose IsSynchronousTechnology returns
 * true.
 */
using Shared.Motor.DomainModel.Enums.AlienMotor;

namespace Shared.Motor.DomainModel.AlienMotor;

public static class AlienMotorFeatureOperator
{
	public static bool GetOutputPulseFrequencyIsAvailable()
	{
		return true;
	}


	public static bool GetOutputPulseFrequencyIsActive(bool isSelected)
	{
		return GetOutputPulseFrequencyIsAvailable() && isSelected;
	}


	public static bool GetSpeedLimitMaxInducedVoltageIsAvailable(Technology technology)
	{
		return technology.IsSynchronousTechnology();
	}


	public static bool GetSpeedLimitMaxInducedVoltageIsActive(Technology technology, bool isSelected)
	{
		return GetSpeedLimitMaxInducedVoltageIsAvailable(technology) && isSelected;
	}


	public static bool GetPowerConnIsAvailable(Technology technology)
	{
		return true;
	}


	public static bool GetPowerConnIsActive(Technology technology, bool isSelected)
	{
		return GetPowerConnIsAvailable(technology) && isSelected;
	}

	public static bool GetSignalConnIsAvailable(Technology technology)
	{
		return true;
	}


	public static bool GetSignalConnIsActive(Technology technology, bool isSelected)
	{
		return GetSignalConnIsAvailable(technology) && isSelected;
	}

}
