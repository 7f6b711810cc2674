/*
 * Backs the report dialog: the user enters creator, tester and manager names, accepts the
 * disclaimer and ticks objects in a selection tree, and the create command prints a report for the
 * ticked objects. Whether the command is enabled is recomputed whenever any of these inputs
 * changes, through the property setters, the disclaimer hook and the tree listener callback. A
 * successful print records a statistics event with the number of selected functions, and the
 * dialog closes afterwards whatever the outcome.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Cyravex.Base.Ui.Mvvm;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Data;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Explorer.Printing;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Mvvm;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Explorer.Dialogs.ViewModels;

internal class ReportDialogViewModel : ViewModelWithDisclaimer, ITreeSelectionListener
{
	private readonly DelegateCommand _createCommand;
	private readonly ILocalization _localization;
	private readonly IPluginPopupService _popupService;
	private readonly IReportPrinter _reportPrinter;
	private readonly Root _root;
	private readonly ReportDialogTreeSelection _treeSelection;
	private readonly IStatistics _statisticsService;

	private string? _creator;
	private string? _projectManager;
	private string? _projectTester;

	public ReportDialogViewModel(Root root, IPluginPopupService popupService, IReportPrinter reportPrinter, ILocalization localization, ITranslatorFactory factory, IStatistics statisticsService) : base(popupService, factory)
	{
		_root = root;
		_popupService = popupService;
		_reportPrinter = reportPrinter;
		_localization = localization;
		_statisticsService = statisticsService;
		_treeSelection = new ReportDialogTreeSelection();

		// The create command runs CreateReport on a thread-pool task, so printing does not block
		// the caller; CanCreateReport decides whether the command is enabled.
		_createCommand = new DelegateCommand(()=>Task.Run(CreateReport), CanCreateReport);
		CloseCommand = new DelegateCommand(OnPopupClose);
		CreateCommandDefinition = new CustomCommandDefinition(_createCommand, "SafetyEvaluation.Report.Create", IconType.Save);
		// The tree gets this instance as its listener, so ticking nodes calls OnSelectionChanged
		// below.
		var selectionTree = _treeSelection.CreateSelectionTree(_root, this);
		SelectionItems = new ObservableCollection<TreeSelectionViewModel>(selectionTree);
	}

	public ProgramText CreatorDescriptionText { get; } = new("SafetyEvaluation.CreateReport.Creator");

	public ProgramText ExportSelectionText { get; } = new("SafetyEvaluation.CreateReport.ExportSelection");
	public ProgramText ProjectManagerText { get; } = new("SafetyEvaluation.EditProject.ProjectManager");

	public ProgramText ProjectTesterText { get; } = new("SafetyEvaluation.EditProject.ProjectTester");

	public ICommand CloseCommand { get; }
	public CustomCommandDefinition CreateCommandDefinition { get; }

	public string? Creator
	{
		get => _creator;
		set
		{
			_creator = value;
			OnPropertyChanged(nameof(Creator));
			// Each name edit re-queries CanCreateReport, because all three names must be
			// non-blank.
			_createCommand.RaiseCanExecuteChanged();
		}
	}
	public string? ProjectManager
	{
		get => _projectManager;
		set
		{
			if (_projectManager == value)
			{
				return;
			}

			_projectManager = value;
			OnPropertyChanged(nameof(ProjectManager));
			_createCommand.RaiseCanExecuteChanged();
		}
	}

	public string? ProjectTester
	{
		get => _projectTester;
		set
		{
			if (_projectTester == value)
			{
				return;
			}

			_projectTester = value;
			OnPropertyChanged(nameof(ProjectTester));
			_createCommand.RaiseCanExecuteChanged();
		}
	}

	public ObservableCollection<TreeSelectionViewModel> SelectionItems { get; }

	/// <summary>
	/// All five conditions must hold: for example, with all names filled and the disclaimer
	/// accepted but nothing ticked in the tree, the result is still false.
	/// </summary>
	private bool CanCreateReport()
	{
		return IsDisclaimerAccepted 
		       && !string.IsNullOrWhiteSpace(Creator)
		       && !string.IsNullOrWhiteSpace(ProjectTester)
		       && !string.IsNullOrWhiteSpace(ProjectManager)
		       && _treeSelection.GetReportingObjects(SelectionItems).Any();
	}

	internal async Task CreateReport()
	{
		// The check runs again because the command executes on another task, and the inputs may
		// have changed since the button was enabled.
		if (CanCreateReport())
		{
			var reportingObjects = _treeSelection.GetReportingObjects(SelectionItems).ToList();

			var result = await _reportPrinter.PrintAsync(Creator, ProjectTester, ProjectManager, reportingObjects, _root, _localization);

			if (result.Success)
			{
				RecordStatisticEventOnReportCreated(reportingObjects);
			}
		}

		// Closes the dialog on every path, including when the check fails or printing reports no
		// success.
		_popupService.Close(this);
	}

	private void RecordStatisticEventOnReportCreated(IEnumerable<object> reportingObjects)
	{
		var additionalData = new Dictionary<string, string>
		{
			{"SafetyFunction", GetFunctionsCountOf(reportingObjects).ToString()}
		};

		// The count is sent as a string: for example, two functions and one area selected give
		// "2".
		_statisticsService.Record(Plugin.PluginGuid, 110, additionalData);
	}

	private static int GetFunctionsCountOf(IEnumerable<object> reportingObjects)
	{
		return reportingObjects.Count(x => x is Function);
	}

	private void OnPopupClose()
	{
		_popupService.Close(this);
	}

	#region Overrides of ViewModelWithDisclaimer

	protected override void OnDisclaimerAcceptedChanged()
	{
		_createCommand.RaiseCanExecuteChanged();
	}

	#endregion

	#region Implementation of ITreeSelectionListener

	/// <summary>
	/// Tree nodes call this after each selection change, which can decide whether any reporting
	/// object is selected.
	/// </summary>
	public void OnSelectionChanged()
	{
		_createCommand.RaiseCanExecuteChanged();
	}

	#endregion
}
