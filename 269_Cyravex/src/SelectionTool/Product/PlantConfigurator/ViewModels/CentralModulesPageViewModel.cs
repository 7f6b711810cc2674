/*
 * Page view model for central modules. It exposes a front-plug option, panel options and a
 * "Modules" user-selection list. It also tracks a communication type read from the core model
 * whenever the model changes. Modules are added or edited through a modal article chooser, and
 * each edit is wrapped in a core transaction. A cancelled chooser undoes the edit, either by
 * removing a newly created element or by restoring the backup of an existing one. Refresh
 * subscribes to Core.ModelChanged and Reset unsubscribes, so the two calls are paired.
 */
using System.ComponentModel;
using Cyravex.SelectionTool.Product.PlantConfigurator.Helper;
using Cyravex.SelectionTool.Product.PlantConfigurator.ValueObjects;
using Cyravex.SelectionTool.Product.PlantConfigurator.ViewModels.Popups;
using Cyravex.SelectionTool.Product.PlantConfigurator.Views.Popups;
using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;
using Microsoft.Practices.Prism.Commands;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ViewModels;

public class CentralModulesPageViewModel : PageViewModel
{
	public CentralModulesPageViewModel(IUserSelectionConfiguratorCore core, UserSelectionConfiguratorComposition pageModel, IPopupService popupService)
		: base(core, pageModel, "PlantConfigurator", "/Talnedor.Product;component/PlantConfigurator/Views/Icons/")
	{
		PanelOptions = new PanelOptionsViewModel(Core, CompositionModel);
		// The initial communication type is read once here, because the ModelChanged subscription
		// is only added later, in Refresh.
		OnModelChanged();
		_popupService = popupService;
		ModifyArticleCommand = new Microsoft.Practices.Prism.Commands.DelegateCommand<ModuleRowViewModel>(OnModifyArticleCommandExecute);
		RemoveArticleCommand = new Microsoft.Practices.Prism.Commands.DelegateCommand<ModuleRowViewModel>(OnRemoveArticleCommandExecute);
	}

	[UserSelectionTextOptionAttribute("FrontPlug", OptionStringDisplayTypes.LessOrMoreDescriptionAndValue)]
	public TextOptionViewModel FrontPlugOption { get; set; }

	private string _communicationType;

	public string CommunicationType
	{
		get => _communicationType;
		private set
		{
			if (value == _communicationType)
			{
				return;
			}

			_communicationType = value;
			RaisePropertyChanged(nameof(CommunicationType));
		}
	}

	public override bool DisableIfInvisible => false;

	public Microsoft.Practices.Prism.Commands.DelegateCommand<ModuleRowViewModel> ModifyArticleCommand { get; }

	public PanelOptionsViewModel PanelOptions { get; }

	public Microsoft.Practices.Prism.Commands.DelegateCommand<ModuleRowViewModel> RemoveArticleCommand { get; }

	public override bool ShowDescription
	{
		get => base.ShowDescription;
		set
		{
			base.ShowDescription = value;
			PanelOptions.ShowDescription = ShowDescription;
			RaisePropertyChanged(nameof(ShowDescription));
		}
	}

	/// <summary>
	/// This is computed, so it raises no notification of its own. OnOptionChanged raises it
	/// whenever any option changes.
	/// </summary>
	public bool ShowScrewContactsInfo => FrontPlugOption.SelectedValue == "ScrewContacts";

	[UserSelectionList("Modules")]
	public ObservableUserSelectionList Modules { get; set; }

	private void OnModelChanged()
	{
		var communicationOption = StructureHelper.GetCommunicationOption(Core.Model);
		
		// When the model has no communication option, the previous CommunicationType is kept
		// rather than cleared.
		if (communicationOption.HasValue)
		{
			CommunicationType = communicationOption.Value;
		}
	}

	private readonly IPopupService _popupService;
	private readonly object _modifyArticleLock = new();
	private bool _modifyingArticle;

	private void OnModifyArticleCommandExecute(ModuleRowViewModel module)
	{
		// The lock guards only the check-and-set of the busy flag. A second invocation made while
		// a chooser is open returns immediately instead of opening another one.
		lock (_modifyArticleLock)
		{
			if (_modifyingArticle)
			{
				return;
			}

			_modifyingArticle = true;
		}

		Core.OpenTransaction();
		// Only an existing module needs a backup; for a new one this stays null.
		var moduleBackup = module?.GetBackup();

		var wasNew = false;
		// A null argument means "add": a new list element is created and wrapped. Refresh is then
		// called on it so the chooser sees its current values.
		var newArticleModelCreated = module ?? new ModuleRowViewModel(Core, Modules.CreateNewElement());

		if (module == null)
		{
			newArticleModelCreated.Refresh();
			wasNew = true;
		}

		var vm = new ArticleChooserViewModel(newArticleModelCreated, ArticleChooserTypes.CentralModules, TextProvider);
		// A null popup service gives a null result. That case is handled like a cancellation
		// below.
		var result = _popupService?.ShowModal<ArticleChooserPopupView>(vm);

		// Any outcome other than Confirmed undoes the work. A new element is removed from the
		// core, and an existing module is restored from its backup.
		if (result?.ResultState != PopupCloseStates.Confirmed)
		{
			if (wasNew)
			{
				Core.RemoveListElement(newArticleModelCreated.ListElementModel);
			}
			else
			{
				module.SetBackup(moduleBackup);
			}
		}

		Core.CloseTransaction();

		// The temporary wrapper built for a new element is reset after the transaction closes,
		// whether or not it was kept.
		if (wasNew)
		{
			newArticleModelCreated.Reset();
		}

		lock (_modifyArticleLock)
		{
			_modifyingArticle = false;
		}
	}

	private void OnRemoveArticleCommandExecute(ModuleRowViewModel module)
	{
		if (module == null)
		{
			return;
		}

		// The element is removed from the core before its view model is reset.
		Core.RemoveListElement(module.ListElementModel);
		module.Reset();
	}

	protected override void OnOptionChanged(object sender, PropertyChangedEventArgs e)
	{
		base.OnOptionChanged(sender, e);
		// The base handler runs first, then ShowScrewContactsInfo is re-announced because it
		// depends on FrontPlugOption.
		RaisePropertyChanged(nameof(ShowScrewContactsInfo));
	}

	public override void Refresh()
	{
		base.Refresh();
		PanelOptions.Refresh();
		// Each Refresh adds one handler, and Reset removes one. Two Refresh calls without a Reset
		// in between would leave two handlers attached.
		Core.ModelChanged += OnModelChanged;
	}

	public override void Reset()
	{
		// Unsubscribing first stops model changes from updating CommunicationType while the panel
		// options and the base are being reset.
		Core.ModelChanged -= OnModelChanged;
		PanelOptions.Reset();
		base.Reset();
	}
}
