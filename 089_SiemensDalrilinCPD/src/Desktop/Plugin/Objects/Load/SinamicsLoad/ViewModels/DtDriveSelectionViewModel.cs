/*
 * A concrete drive-selection view model for a DtDrive. Construction starts loading the table
 * entries on a background task. Save persists the load through the save command and then tells the
 * DtConfigurator that the line-side device has changed within the same graph.
 */
using Siemens.CPD.LineSideDevices;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.Common.Ui.Helpers;
using Siemens.Dalrilin.CPD.Product.Objects.Load.SinamicsLoad;
using System.Globalization;
using System.Windows.Input;
using Cyravex.Plugin;

namespace Siemens.Dalrilin.CPD.Desktop.Plugin.Objects.Load.SinamicsLoad.ViewModels;

public class DtDriveSelectionViewModel : DriveSelectionViewModelBase, IVfdSelectionViewModel
{
	private DelegateCommand? m_NavigateToFrequencyConverterCommand;

	private readonly INavigationService m_NavigationService;

	public DtDrive DtDrive { get; set; }

	public string Mlfb => ElectricalLoad.OrderNumber;

	/// <summary>
	/// The command is created on first access and reused afterwards.
	/// </summary>
	public ICommand NavigateToFrequencyConverterCommand => m_NavigateToFrequencyConverterCommand ?? (m_NavigateToFrequencyConverterCommand = new DelegateCommand(NavigateToFrequencyConverter));

	public DtDriveSelectionViewModel(DtDrive dtDrive, ISinamicsLoadHelper sinamicsLoadHelper, IPluginCommandFactory pluginCommandFactory, InfeedIecModel infeed, CultureInfo culture, ElectricalLoadIecModel electricalLoad, INavigationService navigationService, IParamterizedCpdPluginCommand saveCommand, SinamicsWildcardSelectionHelper wildcardSelectionHelper, ITextProvider textProvider, ApplicationDispatcher dispatcher)
		: base(sinamicsLoadHelper, pluginCommandFactory, culture, electricalLoad, infeed, saveCommand, wildcardSelectionHelper, textProvider, dispatcher)
	{
		DtDrive = dtDrive;
		m_NavigationService = navigationService;
		Initialize();
	}

	private void Initialize()
	{
		// The flag is raised before the task starts, so the view shows loading and
		// FittingEntryFound stays false until LoadTableEntries finishes.
		IsLoadingTableEntries = true;
		Task.Run(LoadTableEntries);
	}

	public override void Save(IGraph graph)
	{
		SaveCommand.Execute(graph, ElectricalLoad);
		// Runs after the load has been saved, and passes the same graph so the configurator works
		// within that transaction.
		m_SinamicsLoadHelper.FrequencyConverterDeviceProviders.DtConfigurator.RaiseLineSideDeviceChanged(new TransactionalLineSideEventArgs(DtDrive, graph));
	}

	private void NavigateToFrequencyConverter()
	{
		((LoadDefinedDriveBase)DtDrive)?.NavigateTo(m_NavigationService);
	}
}
