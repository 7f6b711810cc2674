/*
 * Kinds of sizer device, from Load through Csm, as a closed enum.
 */
namespace Desktop.Common.Infrastructure.Commons.NewAdapterGeneration.EventHandler;

public enum SizerDevice
{
	Load,
	Motor,
	FrequencyConverter,
	DriveSystem,
	MotorModule,
	LineModule,
	ControlUnit,
	PowerSupply24V,
	Csm
}
