/*
 * Represents one unit in the plant configurator's unit list, with its options bound through
 * attributes, a panel options child and a choice of the unit to connect to. CommunicationType
 * follows the communication option of the whole model. It is read at construction and again on
 * every Core.ModelChanged while the unit is refreshed. Two commands let the user add or change a
 * module row through a modal article chooser, or remove a row. Adding or changing runs inside a
 * Core transaction, which restores or discards the row when the chooser is cancelled.
 */
using System;
using Cyravex.ComponentModel;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.SelectionTool.Product.PlantConfigurator.Helper;
using Cyravex.SelectionTool.Product.PlantConfigurator.ValueObjects;
using Cyravex.SelectionTool.Product.PlantConfigurator.ViewModels.Popups;
using Cyravex.SelectionTool.Product.PlantConfigurator.Views.Popups;
using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Windows.Prism;
using Cyravex.Text;
using Cyravex.Windows.Prism.Popup;
using Microsoft.Practices.Prism.Commands;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ViewModels
{
    public class UnitViewModel : ListElementViewModel
    {
        #region constructors and destructors

        public UnitViewModel(IUserSelectionConfiguratorCore core, UserSelectionConfiguratorListElement listElementModel,
            IPopupService popupService, ITextProvider<string> textProvider)
            : base(core, listElementModel)
        {
            PanelOptions = new PanelOptionsViewModel(Core, CompositionModel);
            // The child binds to the option "UnitToConnectTo" of this unit's composition once it
            // is refreshed.
            UnitToConnectToOption = new UnitNameListOptionViewModel(Core, CompositionModel, "UnitToConnectTo");
            // Sets the initial CommunicationType before any ModelChanged subscription exists. The
            // method uses neither the popup service nor the text provider, so it does not depend
            // on them being assigned yet.
            OnModelChanged();
            _popupService = popupService;
            _textProvider = textProvider;
            ModifyArticleCommand = new Microsoft.Practices.Prism.Commands.DelegateCommand<ModuleRowViewModel>(OnModifyArticleCommandExecute);
            RemoveArticleCommand = new Microsoft.Practices.Prism.Commands.DelegateCommand<ModuleRowViewModel>(OnRemoveArticleCommandExecute);
        }

        #endregion

        #region properties & indexers   

        public string CommunicationType
        {
            get { return _communicationType; }
            private set
            {
                // An unchanged value raises no notification.
                if (value == _communicationType)
                {
                    return;
                }
                _communicationType = value;
                RaisePropertyChanged("CommunicationType");
            }
        }

        [UserSelectionBoolOption("ConnectToUnit")]
        public YesNoOptionViewModel ConnectToUnitOption { get; set; }

        [UserSelectionIntegerOption("UnitMaxWidth", NumberOptionDisplayTypes.Infinite)]
        public NumberOptionViewModel MaxWidthOption { get; set; }

        [UserSelectionTextOption("UnitModuleDistance", OptionStringDisplayTypes.TextBox)]
        public TextOptionViewModel ModuleDistanceOption { get; set; }

        [UserSelectionList("UnitModules")]
        public ObservableUserSelectionList Modules { get; set; }

        public PanelOptionsViewModel PanelOptions { get; }

        [UserSelectionIntegerOption("UnitReserve", NumberOptionDisplayTypes.Infinite)]
        public NumberOptionViewModel ReserveOption { get; set; }

        [UserSelectionIntegerOption("UnitFactor", NumberOptionDisplayTypes.Infinite)]
        public NumberOptionViewModel UnitFactorOption { get; set; }

        [UserSelectionTextOption("UnitName", OptionStringDisplayTypes.LocalizedNameTextBox)]
        public TextOptionViewModel UnitNameOption { get; set; }

        public UnitNameListOptionViewModel UnitToConnectToOption { get; }

        public bool ShowDescription
        {
            get { return _showDescription; }
            set
            {
                _showDescription = value;
                RaisePropertyChanged("ShowDescription");
            }
        }

        #endregion

        #region methods

        private void OnModelChanged()
        {
            UserSelectionConfiguratorOptionalString option = StructureHelper.GetCommunicationOption(Core.Model);
            // Without a value, the previous CommunicationType stays as it is.
            if (option.HasValue)
            {
                CommunicationType = option.Value;
            }
        }

        /// <see cref="ViewModelBase.Refresh()"/>
        public override void Refresh()
        {
            base.Refresh();
            UnitToConnectToOption.Refresh();
            PanelOptions.Refresh();
            // A null property name tells listeners that all properties may have changed, which
            // covers every attribute-bound option at once.
            OnPropertyChanged(null);
            // Each Refresh adds one handler and each Reset removes one, so the two calls must stay
            // paired to avoid duplicate OnModelChanged calls.
            Core.ModelChanged += OnModelChanged;
        }

        /// <see cref="ViewModelBase.Reset()"/>
        public override void Reset()
        {
            // Unsubscribed first, so model changes during the rest of the reset no longer reach
            // this unit.
            Core.ModelChanged -= OnModelChanged;
            UnitToConnectToOption.Reset();
            PanelOptions.Reset();
            base.Reset();
        }
        #endregion

        #region commands

        public Microsoft.Practices.Prism.Commands.DelegateCommand<ModuleRowViewModel> ModifyArticleCommand { get; }
        public Microsoft.Practices.Prism.Commands.DelegateCommand<ModuleRowViewModel> RemoveArticleCommand { get; }

        private void OnModifyArticleCommandExecute(ModuleRowViewModel module)
        {
            Core.OpenTransaction();
            // The backup is taken before the null check, so it is null when a new row is being
            // added and is only used for existing rows.
            ModuleRowBackup moduleRowBackup = module?.GetBackup();
            bool createListElement = false;
            if (module == null)
            {
                // A null module means a new row is being added: a new element is created in
                // Modules inside the open transaction and wrapped in a refreshed row view model
                // for the chooser.
                module = new ModuleRowViewModel(Core, Modules.CreateNewElement());
                module.Refresh();
                createListElement = true;
            }
            ArticleChooserTypes type;
            UserSelectionConfiguratorComposition pageModel = StructureHelper.GetPageOfUnit(Core.Model, ListElementModel);
            // The chooser type follows the name of the page that holds this unit, and a unit on
            // any page other than "DecentralModules" or "DecentralModulesOutside" throws.
            switch (pageModel.Name)
            {
                case "DecentralModules":
                    type = ArticleChooserTypes.DecentralModules;
                    break;
                case "DecentralModulesOutside":
                    type = ArticleChooserTypes.DecentralOutsideModules;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("Name", pageModel.Name, "Invalid value of page name (VALUE: " + pageModel.Name + ")");
            }
            ArticleChooserViewModel vm = new ArticleChooserViewModel(module, type, _textProvider);
            // Without a popup service the result is null, which the check below treats as a
            // cancel.
            PopupResult result = _popupService?.ShowModal<ArticleChooserPopupView>(vm);

            // A missing result and OkDisabled are handled like a cancel.
            // On cancel, a new row is removed and an existing row gets its backup back before the
            // transaction closes.
            if (result == null || result.ResultState == PopupCloseStates.OkDisabled
                || result.ResultState == PopupCloseStates.CancelClicked)
            {
                if (createListElement)
                {
                    Core.RemoveListElement(module.ListElementModel);
                }
                else
                {
                    module.SetBackup(moduleRowBackup);
                }
            }

            // The transaction is closed on every path that reaches this line, after a cancel has
            // undone its changes.
            Core.CloseTransaction();
            if (createListElement)
            {
                // Example: adding a module and clicking OK keeps the new list element but resets
                // the temporary row view model created above. On cancel, the element has already
                // been removed.
                module.Reset();
            }
        }

        private void OnRemoveArticleCommandExecute(ModuleRowViewModel module)
        {
            // A null row is ignored. Otherwise the element is removed directly, without a
            // transaction or a confirmation.
            if (module == null) { return; }
            Core.RemoveListElement(module.ListElementModel);
        }
        #endregion

        #region fields

        private string _communicationType;
        private bool _showDescription;
        private readonly IPopupService _popupService;
        private ITextProvider<string> _textProvider;

        #endregion
    }
}
