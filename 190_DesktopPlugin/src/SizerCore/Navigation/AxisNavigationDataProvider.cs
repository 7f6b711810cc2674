using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.PlugIn.Factories.ProgramModuleFactories;

namespace Desktop.Plugin.SizerCore.Navigation;

/// <summary>
/// Defines a <see cref="NavigationDataProviderBase"/> for axis devices.
/// The next module is always defined by the jumptable.
/// </summary>
internal class AxisNavigationDataProvider : NavigationDataProviderBase
{
	private readonly HashSet<SizerModule> _singleLoadDevices;
	private readonly HashSet<SizerModule> _allItems;

	public AxisNavigationDataProvider()
	{
		_singleLoadDevices = new HashSet<SizerModule>
		{
			SizerModule.ModuleAxisDocumentation,
			SizerModule.ModuleKineticPerformance,
			SizerModule.ModuleLoadUtilizationData,
			SizerModule.DetailedOperatingTimeLine,
			SizerModule.ModuleLoadDataCondensedSpindle
		};

		// Create list of the items of the jumptable.
		_allItems = new HashSet<SizerModule>
		{
			SizerModule.MechanicsConfigure,
			SizerModule.MotionProfileConfigure,
			SizerModule.AxisPortfolioSelection,
			SizerModule.DriveSystemDimension,
			SizerModule.DriveSystemConfigure,
			SizerModule.MotorDimension,
			SizerModule.AlienMotorDimension,
			SizerModule.LoadDistribution,
			SizerModule.MotorConfigure,
			SizerModule.MotorModuleDimension,
			SizerModule.MotorModuleConfiguration,
			SizerModule.ConverterDimension,
			SizerModule.ConverterConfigure,
			SizerModule.ModuleCalculation
		};
	}

	/// <inheritdoc/>
	public override bool IsNavigatable(SizerModule module)
	{
		// Single-load pages count as navigatable even though they are never part of the jumptable,
		// because they always lead back to Project.
		return _singleLoadDevices.Contains(module) || _allItems.Contains(module);
	}

	/// <summary>
	/// Gets the next module in the workflow for axes by using only those devices, that are needed.
	/// It is not allowed to set <see cref="SizerModule.AxisPortfolioSelection"/>.
	/// </summary>
	/// <param name="current">Current module in the workflow.</param>
	/// <param name="axis">The axis to apply the workflow.</param>
	/// <returns>Returns the next module or null.</returns>
	public SizerModule? GetNextModuleInAxis(SizerModule current, IAxis axis)
	{
		// This check must come before the table is built, because these modules are not in any
		// table and would otherwise make the lookup return MechanicalSystem.
		if (_singleLoadDevices.Contains(current))
		{
			// These modules are never in the jumptable, so the next module is the project.
			return SizerModule.AxisPortfolioSelection;
		}

		var driveType = axis.GetPortfolioSettings().GetAxisDriveType();
		var isMultiaxis = driveType == AxisDriveType.MultiAxis;
		var isDriveSystem = axis.IsAxis4DriveSystem();
		var isElvIntegrated = axis.IsAxis4ElvIntegrated();
		var isAlienMotor = axis.IsAxisWithAlienMotor();
		var isCurrentPageLoadDistribution = current == SizerModule.LoadDistribution;
		var slotType = axis.GetCombiSlotType().GetValueOrDefault();
		// A missing slot type falls back to the enum default, and only internal slots add the
		// cooling wizard.
		var isCombi = axis.IsCombi() && slotType.IsInternal();

		// The table is rebuilt on every call, so it always reflects the current state of the axis.
		var jumptable = CreateJumpTable(
			isMultiaxis,
			isDriveSystem,
			isElvIntegrated,
			isAlienMotor,
			isCurrentPageLoadDistribution,
			isCombi);

		return GetNextInTable(jumptable.ToList(), current);
	}

	private IEnumerable<SizerModule> CreateJumpTable(
		bool isMultiaxis,
		bool isDriveSystem,
		bool isElvIntegrated,
		bool isAlienMotor,
		bool isCurrentPageLoadDistribution,
		bool isCombi)
	{
		yield return SizerModule.MechanicsConfigure;
		yield return SizerModule.MotionProfileConfigure;
		yield return SizerModule.AxisPortfolioSelection;

		// The plug-in branch takes precedence: even an alien-motor or multiaxis axis gets only the
		// wizard and its result here.
		if (isDriveSystem || isElvIntegrated)
		{
			// Drive system and ELX online only need the plug-in wizard and its result.
			yield return SizerModule.DriveSystemDimension;
			yield return SizerModule.DriveSystemConfigure;
		}
		else
		{
			// LoadDistribution appears in the table only while it is the current page, so the page
			// is left normally but never entered by moving forward.
			if (isCurrentPageLoadDistribution)
			{
				yield return SizerModule.LoadDistribution;
			}

			if (isAlienMotor)
			{
				yield return SizerModule.AlienMotorDimension;
			}
			else
			{
				yield return SizerModule.MotorDimension;
				yield return SizerModule.MotorConfigure;
			}

			if (isCombi)
			{
				yield return SizerModule.CombiSubObjectCoolingFunctionWizard;
			}

			if (isMultiaxis)
			{
				yield return SizerModule.MotorModuleDimension;
				yield return SizerModule.MotorModuleConfiguration;
			}
			else
			{
				yield return SizerModule.ConverterDimension;
				yield return SizerModule.ConverterConfigure;
			}
		}

		// ModuleCalculation and the final page are shared by every branch, so each workflow ends
		// the same way.
		yield return SizerModule.ModuleCalculation;

		// The last page is reached after ModuleCalculation, and GetNextInTable returns null when
		// the current page is this one.
		if (isMultiaxis)
		{
			yield return SizerModule.CalculationFeedbackPage;
		}
		else
		{
			yield return SizerModule.AxisCableConnection;
		}
	}
}
