/*
 * Backs the import dialog: the constructor wraps the given root, the source of the import, in a
 * checkable snapshot, and on import the checked areas and functions are merged into the explorer's
 * root. The selected area objects are first pruned in place to their checked functions. Each area
 * is then matched by Id against the local areas and functions, and each match is either updated or
 * receives the imported objects. Result tells whether any area was imported, and the explorer is
 * told of the update in every case.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Cyravex.Base.Ui.Mvvm;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Mvvm;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Explorer.Dialogs.ViewModels;

internal class SafexpertImportDialogViewModel : ViewModelWithDisclaimer
{
	private readonly ISafetyEvaluationExplorer _explorer;
	private readonly IPluginPopupService _popupService;
	private readonly DelegateCommand _importCommand;

	private SafexpertSelectionInfo? _selectionInfo;

	public SafexpertSelectionInfo? SelectionInfo
	{
		get => _selectionInfo;
		set
		{
			_selectionInfo = value;
			OnPropertyChanged(nameof(SelectionInfo));
		}
	}

	public ICommand ImportCommand => _importCommand;

	public bool Result { get; private set; }

	public CustomCommandDefinition ImportCommandDefinition { get; }

	public ICommand CloseCommand { get; }

	public SafexpertImportDialogViewModel(ISafetyEvaluationExplorer explorer, IPluginPopupService popupService, ITranslatorFactory factory, Root root) : base(popupService, factory)
	{
		_explorer = explorer;
		_popupService = popupService;

		SelectionInfo = new SafexpertSelectionInfo(root);
		_importCommand = new DelegateCommand(OnImport, CanImport);
		ImportCommandDefinition = new CustomCommandDefinition(ImportCommand, "SafetyEvaluation.Start.ImportSafexpert", IconType.Pull);
		CloseCommand = new DelegateCommand(OnPopupClose);
	}

	private bool CanImport()
	{
		return IsDisclaimerAccepted;
	}

	private void OnImport()
	{
		var hazardZonesToExport = new List<Business.Model.Area>();
		var functionsToExport = new List<Function>();

		foreach (var area in SelectionInfo!.Areas)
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

		// Removes unchecked functions from the imported area objects themselves, walking backwards
		// so RemoveAt does not shift entries not yet visited.
		foreach (var area in hazardZonesToExport)
		{
			for (var index = area.Functions.Count - 1; index >= 0; index--)
			{
				var function = area.Functions[index];
				if (!functionsToExport.Contains(function))
				{
					area.Functions.RemoveAt(index);
				}
			}
		}

		ApplyChanges(hazardZonesToExport);
		_popupService.Close(this);
	}

	private void ApplyChanges(List<Business.Model.Area> hazardZonesToImport)
	{
		// The local root takes over the imported root and file ids only when at least one area is
		// imported.
		if (hazardZonesToImport.Any())
		{
			_explorer.Root.Id = SelectionInfo!.RootId;
			_explorer.Root.FileId = SelectionInfo.FileId;
		}

		foreach (var area in hazardZonesToImport)
		{
			// An imported area with no matching Id is added as it is, with its pruned function
			// list; a matching local area only gets its name, description and standard copied.
			var localArea = _explorer.Root.Areas.FirstOrDefault(a => a.Id == area.Id);

			if (localArea == null)
			{
				_explorer.Root.Areas.Add(area);
				localArea = area;
			}
			else
			{
				UpdateArea(localArea, area);
			}

			// ToList takes a snapshot of the functions because, for a newly added area, localArea
			// and area are the same object and the loop body changes its list.
			foreach (var function in area.Functions.ToList())
			{
				// The search covers every local area, including an imported area added just above,
				// so it can return the imported function itself; that function is then updated
				// from itself and already sits in localArea.
				var findFunction = _explorer.Root.Areas.SelectMany(a => a.Functions).FirstOrDefault(f => f.Id == function.Id);
				if (findFunction == null)
				{
					localArea.Functions.Add(function);
				}
				else
				{
					UpdateFunction(findFunction, function);

					if (!localArea.Functions.Contains(findFunction))
					{
						// A new area still holds the imported copy, which the local function replaces.
						localArea.Functions.Remove(function);
						localArea.Functions.Add(findFunction);

						var existingFunctionArea = _explorer.Root.Areas.FirstOrDefault(a => a != localArea && a.Functions.Contains(findFunction));

						existingFunctionArea?.Functions.Remove(findFunction);
					}
				}
			}
		}

		Result = hazardZonesToImport.Any();

		_explorer.Updated();
	}

	private static void UpdateArea(Business.Model.Area target, Business.Model.Area source)
	{
		target.Name = source.Name;
		target.Description = source.Description;
		target.Standard = source.Standard;
	}

	/// <summary>
	/// Only one standard's levels are kept. For Iec62061 the performance-level data is cleared, the
	/// required performance level is set to NotApplicable and the integrity-level data is copied;
	/// for any other standard the reverse happens.
	/// </summary>
	private static void UpdateFunction(Function target, Function source)
	{
		target.Name = source.Name;
		target.Description = source.Description;

		if (source.Standard == SafetyStandard.Iec62061)
		{
			target.PerformanceLevelEvaluationLevels = null;
			target.RequiredPerformanceLevel = PerformanceLevel.NotApplicable;
			target.SafetyIntegrityLevelEvaluationLevels = source.SafetyIntegrityLevelEvaluationLevels;
			target.RequiredSafetyIntegrityLevel = source.RequiredSafetyIntegrityLevel;
		}
		else
		{
			target.SafetyIntegrityLevelEvaluationLevels = null;
			target.RequiredSafetyIntegrityLevel = SafetyIntegrityLevel.NotApplicable;
			target.PerformanceLevelEvaluationLevels = source.PerformanceLevelEvaluationLevels;
			target.RequiredPerformanceLevel = source.RequiredPerformanceLevel;
		}
	}

	private void OnPopupClose()
	{
		_popupService.Close(this);
	}

	#region Overrides of ViewModelWithDisclaimer

	protected override void OnDisclaimerAcceptedChanged()
	{
		_importCommand.RaiseCanExecuteChanged();
	}

	#endregion
}
