/*
 * Holds optional maximum speed and torque limits from options; either may be null, and only this
 * assembly can change them after construction.
 */
using Siemens.Sizer.Significance;

namespace Shared.Motor.DomainServices.EnvironmentalAdjustments;

public class MaxValuesFromOptionsForDataAdjustments
{
	public SZDouble? MaxSpeedFromOptions { get; internal set; }

	public SZDouble? MaxTorqueFromOptions { get; internal set; }

	public MaxValuesFromOptionsForDataAdjustments(SZDouble? maxSpeedFromOptions, SZDouble? maxTorqueFromOptions)
	{
		MaxSpeedFromOptions = maxSpeedFromOptions;
		MaxTorqueFromOptions = maxTorqueFromOptions;
	}
}
