using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.PlugIn.Factories.ProgramModuleFactories;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using System.Linq;

namespace Desktop.Plugin.SizerCore.Navigation;

internal class DeviceIdProvider
{
	/// <summary>
	/// A module that appears in more than one set is resolved by the first matching set, in the
	/// order axis, load cycle, motor.
	/// </summary>
	private readonly HashSet<SizerModule> _axisDevices;
	private readonly HashSet<SizerModule> _loadcycleDevices;
	private readonly HashSet<SizerModule> _motorDevices;
	public DeviceIdProvider()
	{
		_axisDevices = new HashSet<SizerModule>
		{
			SizerModule.BasicAxisData,
			SizerModule.MasterAxisPage,
			SizerModule.AxisPortfolioSelection,
			SizerModule.ModuleCalculation,
			// The cable connections page shows the axis group itself.
			SizerModule.AxisCableConnection
		};
		_loadcycleDevices = new HashSet<SizerModule>
		{
			SizerModule.ModuleLoadData,
			SizerModule.ModuleKineticPerformance,
			SizerModule.ModuleLoadFeedingPower,
			SizerModule.ModuleLoadUtilizationData,
			SizerModule.ModuleMachineCycleVisualization,
			SizerModule.ModuleAxisDocumentation,
			SizerModule.CondensedOperatingTimeLine,
			SizerModule.DetailedOperatingTimeLine
		};
		_motorDevices = new HashSet<SizerModule>
		{
			SizerModule.ModuleMotor,
			SizerModule.MotorDimension,
			SizerModule.MotorConfigure,
			SizerModule.GearBox,
			SizerModule.AlienMotorDimension,
			SizerModule.ModuleTorqueAngleLimitations,
			SizerModule.DriveSystemDimension,
			SizerModule.DriveSystemConfigure
		};
	}

	/// <summary>
	/// Gets the id of a device under a given <see cref="IDCLink"/>.
	/// </summary>
	/// <remarks>
	/// Requesting a device that can be found multiple times under a dclink will always get the first one.
	/// For example: Bypass and CU
	/// </remarks>
	/// <param name="link">The Dclink to search under.</param>
	/// <param name="requested">The requested device.</param>
	/// <returns>The id of the requested device.</returns>
	/// <exception cref="ArgumentException">Throws when an invalid device was passed.</exception>
	public string GetDeviceIdUnderDcLink(IDCLink link, SizerModule requested)
	{
		switch (requested)
		{
			case SizerModule.ModuleMachineDCLinkSettings:
			case SizerModule.ModuleMachineDCLinkWizard:
			case SizerModule.ModuleMachineDCLinkCurrentDetermination:
			case SizerModule.ModuleMachineDCLinkCurrentVisualization:
				return link.Id;

			case SizerModule.ModuleMachineDCLinkBypass:
			case SizerModule.ModuleCUListAndSelection:
			case SizerModule.CombiSubObjectCoolingFunctionWizard:
				// Only the first line module is used, and an empty list yields an empty string
				// instead of null.
				return link.GetLineModules().FirstOrDefault()?.Id ?? string.Empty;

			default:
				// Any other module throws, including other DC link pages such as
				// ModuleMachineDCLinkCU.
				throw new ArgumentException();
		}
	}

	/// <summary>
	/// Gets the id of a device under a given <see cref="IAxis"/>.
	/// </summary>
	/// <param name="axis">The axis to search under.</param>
	/// <param name="requested">The requested device.</param>
	/// <returns>The id of the requested device.</returns>
	public string GetDeviceIDUnderAxis(IAxis axis, SizerModule requested)
	{
		// These pages identify the axis itself, so they return its id directly.
		if (_axisDevices.Contains(requested))
		{
			return axis.Id;
		}

		if (_loadcycleDevices.Contains(requested))
		{
			// Any null step in the chain, or a null axis, gives an empty string instead of
			// throwing.
			return axis?.GetLoadAdapter().GetLoadGroup()?.GetLoadCycle()?.Id ?? string.Empty;
		}

		if (_motorDevices.Contains(requested))
		{
			return axis?.GetMotorDeviceId() ?? string.Empty;
		}

		switch (requested)
		{
			case SizerModule.ModuleLoadDataCondensedSpindle:
				return axis?.GetLoadAdapter().GetLoadGroup()?.GetSpindleWithLoadPoints()?.Id ?? string.Empty;

			case SizerModule.ModuleLoadDataCondensedElement:
			case SizerModule.MechanicsConfigure:
				return axis?.GetLoadAdapter().GetLoadGroup()?.GetMechanicalSystem()?.Id ?? string.Empty;

			case SizerModule.ModuleMotionOverviewProfile:
			case SizerModule.MotionProfileConfigure:
			case SizerModule.ModuleMotionMotorProfile:
				return axis?.GetLoadAdapter().GetLoadGroup()?.GetMotionProfile()?.Id ?? string.Empty;

			case SizerModule.ModuleConverter:
			case SizerModule.ConverterDimension:
			case SizerModule.ConverterConfigure:
				return axis?.GetFrequencyConverter()?.Id ?? string.Empty;

			case SizerModule.ModuleMotorModule:
			case SizerModule.MotorModuleDimension:
			case SizerModule.MotorModuleConfiguration:
				// Unlike the cases above, axis is dereferenced here without a null check.
				return axis.GetMotorModule()?.Id ?? string.Empty;

			case SizerModule.CombiSubObjectCoolingFunctionWizard:
				// The value is returned as it is, without the empty-string fallback used by the
				// other cases.
				return axis.GetAssignedLineModuleId();

			default:
				// Any module not in one of the sets and not listed here throws, so a new page
				// needs an entry before it can be resolved.
				throw new ArgumentException();
		}
	}
}
