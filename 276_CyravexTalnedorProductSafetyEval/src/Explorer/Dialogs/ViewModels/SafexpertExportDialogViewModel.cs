/*
 * Backs the export dialog. It builds a checkable snapshot of the explorer's areas and functions,
 * passes the checked ones to the explorer's export, and stores the boolean it returns in Result
 * before closing. Export is enabled only once the disclaimer is accepted.
 */
using System.Collections.Generic;
using System.Windows.Input;
using Cyravex.Base.Ui.Mvvm;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Mvvm;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Explorer.Dialogs.ViewModels;

internal class SafexpertExportDialogViewModel : ViewModelWithDisclaimer
{
	private readonly ISafetyEvaluationExplorer _explorer;
	private readonly DelegateCommand _exportCommand;
	private readonly IPluginPopupService _popupService;

	private SafexpertSelectionInfo? _selectionInfo;

	public SafexpertExportDialogViewModel(ISafetyEvaluationExplorer explorer, IPluginPopupService popupService, ITranslatorFactory translatorFactory) : base(popupService, translatorFactory)
	{
		_explorer = explorer;
		_popupService = popupService;

		SelectionInfo = new SafexpertSelectionInfo(_explorer.Root);
		_exportCommand = new DelegateCommand(OnExport, CanExport);
		ExportCommandDefinition = new CustomCommandDefinition(ExportCommand, "SafetyEvaluation.Start.ExportSafexpert", IconType.Save);
		CloseCommand = new DelegateCommand(OnPopupClose);
	}

	public ICommand CloseCommand { get; }
	public ICommand ExportCommand => _exportCommand;
	public CustomCommandDefinition ExportCommandDefinition { get; }

	public SafexpertSelectionInfo SelectionInfo
	{
		// The constructor always assigns SelectionInfo, so this non-null read holds once
		// construction is done.
		get => _selectionInfo!;
		set
		{
			_selectionInfo = value;
			OnPropertyChanged(nameof(SelectionInfo));
		}
	}

	public bool Result { get; set; }

	private bool CanExport()
	{
		return IsDisclaimerAccepted;
	}

	#region Overrides of ViewModelWithDisclaimer

	protected override void OnDisclaimerAcceptedChanged()
	{
		_exportCommand.RaiseCanExecuteChanged();
	}

	#endregion

	/// <summary>
	/// A function is collected only when both it and its area are checked, while a checked area is
	/// collected even if none of its functions are.
	/// </summary>
	private void OnExport()
	{
		var hazardZonesToExport = new List<Area>();
		var functionsToExport = new List<Function>();

		foreach (var area in SelectionInfo.Areas)
		{
			if (!area.IsChecked)
			{
				continue;
			}

			hazardZonesToExport.Add(area.Area);

			foreach (var function in area.Functions)
			{
				if (function.IsChecked)
				{
					functionsToExport.Add(function.Function);
				}
			}
		}

		// Result keeps whatever the explorer's export returns, and the dialog closes in either
		// case.
		Result = _explorer.SafexpertExport(hazardZonesToExport, functionsToExport);
		_popupService.Close(this);
	}

	private void OnPopupClose()
	{
		_popupService.Close(this);
	}
}
