using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.PlugIn.Factories.ProgramModuleFactories;

namespace Desktop.Plugin.SizerCore.Navigation;

/// <summary>
/// Defines a <see cref="NavigationDataProviderBase"/> for multiaxis devices.
/// The next module is always defined by the jumptable.
/// </summary>
internal sealed class MultiAxisNavigationDataProvider : NavigationDataProviderBase
{
	private List<SizerModule> CreateCuWorkflow() => new()
	{
		SizerModule.ModuleMachineDCLinkCU,
		SizerModule.ModuleLoadToMotorOverview,
		SizerModule.CalculationFeedbackPage
	};

	/// <summary>
	/// The list is created anew on each call, so callers may change it freely. For a DriveSystem
	/// the table has seven entries; otherwise it has five.
	/// </summary>
	private List<SizerModule> CreateDclinkWorkflow(AxisDriveType? axisDriveType)
	{
		// ModuleMachineDCLinkBypass is allowed, but not required to be part of the jumptable.
		var table = new List<SizerModule>
		{
			SizerModule.ModuleMachineDCLinkWizard,
			SizerModule.ModuleMachineDCLinkSettings
		};

		// The cooling wizard and CU selection pages are inserted between the settings page and the
		// current pages only for drive systems.
		if (axisDriveType == AxisDriveType.MultiAxis)
		{
			table.Add(SizerModule.CombiSubObjectCoolingFunctionWizard);
			table.Add(SizerModule.ModuleCUListAndSelection);
		}

		table.Add(SizerModule.ModuleMachineDCLinkCurrentDetermination);
		table.Add(SizerModule.ModuleMachineDCLinkCurrentVisualization);

		table.Add(SizerModule.CalculationFeedbackPage);
		return table;
	}

	public SizerModule? GetNextModuleInDcLink(
		SizerModule current,
		AxisDriveType? axisDriveType)
	{
		return GetNextInTable(CreateDclinkWorkflow(axisDriveType), current);
	}

	public SizerModule? GetNextModuleCu(
		SizerModule current)
	{
		return GetNextInTable(CreateCuWorkflow(), current);
	}

	/// <inheritdoc/>
	public override bool IsNavigatable(SizerModule module)
	{
		// Avoid the long method by combining lists.
		return CreateCuWorkflow().Contains(module) || CreateDclinkWorkflow(AxisDriveType.MultiAxis).Contains(module);
	}
}
