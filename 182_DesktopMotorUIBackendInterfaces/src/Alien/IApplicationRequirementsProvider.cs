/*
 * Supplies the four required values an alien motor is checked against, each a numeric input keyed
 * by an alien motor attribute, plus an Update method and text id lookups for both load factor
 * inputs.
 */
using Shared.Motor.Infrastructure.Adapter.Interfaces.Alien;

using Desktop.Common.UI.Backend.Interfaces;

namespace Desktop.Motor.UI.Backend.Interfaces.Alien;

public interface IApplicationRequirementsProvider
{
	SingleNumericInputItem<AlienMotorAttributeId> RequiredMaximumSpeed { get; }
	SingleNumericInputItem<AlienMotorAttributeId> RequiredMaximumVelocity { get; }
	SingleNumericInputItem<AlienMotorAttributeId> RequiredBaseLoadWorkLoadFactor { get; }
	SingleNumericInputItem<AlienMotorAttributeId> RequiredOverloadWorkLoadFactor { get; }
	void Update();

	string GetRequiredBaseLoadWorkLoadFactorTextId();

	string GetRequiredOverloadWorkLoadFactorTextId();
}
