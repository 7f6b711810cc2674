/*
 * Read-only holder that pairs an AlienMotorDataItem with a technology value, which may be null,
 * and two flags tied to the output-frequency and speed-limit features. All four are set once by
 * the primary constructor.
 */
using Shared.Motor.DomainModel.Enums.AlienMotor;

namespace Shared.Motor.DomainModel.AlienMotor;

public class AlienMotorItemDependencyInfo(
	AlienMotorDataItem dataItem,
	Technology? needsTechnology,
	bool needsOutputFrequencyFeatureActive,
	bool needsSpeedLimitFeatureActive)
{
	public AlienMotorDataItem DataItem { get; } = dataItem;
	public Technology? NeedsTechnology { get; } = needsTechnology;
	public bool NeedsOutputFrequencyFeatureActive { get; } = needsOutputFrequencyFeatureActive;
	public bool NeedsSpeedLimitFeatureActive { get; } = needsSpeedLimitFeatureActive;
}
