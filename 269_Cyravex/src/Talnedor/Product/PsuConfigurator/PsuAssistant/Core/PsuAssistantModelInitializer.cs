/*
 * Supplies the PSU assistant's list-specific behaviour to the shared user-selection engine. It
 * resets optional values, adds the options each list element needs, and picks the view model for
 * an element from the name of its parent list. InitializeListElement and
 * CreateNewListElementViewModel both dispatch on list names and must stay in step; either one
 * throws PsuAssistantException for a name it does not know. The services gathered in the
 * constructor are only stored here and then handed to the unit view models built for module lists.
 */
namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core
{
    using Cyravex.Base.SelectionTool.Settings;
    using Cyravex.Graph;
    using Cyravex.Messaging;
    using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
    using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
    using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
    using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
    using Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Configurator.ViewModels.Consumers;
    using Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Configurator.ViewModels.PowerFailureBridging;
    using Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Configurator.ViewModels.SelectiveHedging;
    using Cyravex.Business.SelectionTool.Services;

    /// <summary>
    /// Class to initialize a <see cref="PsuAssistantConfigurator"/>-model.
    /// </summary>
    internal class PsuAssistantModelInitializer : ModelInitializer
    {
        /// <summary>
        /// Each of these services is passed unchanged to every ModuleConsumersUnitViewModel and
        /// SelectiveHedgingUnitViewModel created in CreateNewListElementViewModel; no other member
        /// reads them, and the article and consumer view models receive none of them.
        /// </summary>
        private readonly Cyravex.Base.Windows.Prism.Dialogs.IDialogService _dialogService;
        private readonly Cyravex.Windows.Prism.Popup.IPopupService _popupService;
        private readonly Cyravex.Base.Text.ITextAppComponent _textAppComponent;
        private readonly IAppSettings _appSettings;
        private readonly Cyravex.Text.ITextProvider<string> _textProvider;
        private readonly ICommercialService _commercialService;
        private readonly Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service.ITechnicalCompareService _technicalCompareService;
        private readonly IMessenger _messenger;
        private readonly Cyravex.Business.SelectionTool.Model.ISolutionGraph _solutionGraph;
        private readonly IStateMachineClientBusiness _stateMachineClientBusiness;
        private readonly IGroupService _groupService;
        private readonly Cyravex.Base.Services.ICatalogInfosService _catalogInfosService;
        private readonly Cyravex.Base.Services.IAccessoryTypeService _accessoryTypeService;
        private readonly Cyravex.Base.Services.IStatisticsService _statisticsService;
        private readonly IUserSelectionService _userSelectionService;
        private readonly Cyravex.ComponentModel.IChangeTrackingService _changeTrackingService;
        private readonly Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting.IInfoWaitingPopUpService _waitingPopUpService;
        private readonly IDeviceFactoryService _deviceFactoryService;
        private readonly Cyravex.Base.Locale.ILocaleAppComponent _localeAppComponent;
        private readonly IProductService _productService;
        private readonly Cyravex.Business.App.IApplicationMode _applicationMode;

        /// <summary>
        /// Nine services are read from ServiceWrapper properties and the rest are injected
        /// directly. Nothing is checked for null, so a missing service only shows up when a
        /// module-list view model uses it.
        /// </summary>
        public PsuAssistantModelInitializer(
            ServiceWrapper serviceWrapper,
            IAppSettings appSettings,
            ICommercialService commercialService,
            Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service.ITechnicalCompareService technicalCompareService,
            IMessenger messenger,
            Cyravex.Business.SelectionTool.Model.ISolutionGraph solutionGraph,
            IStateMachineClientBusiness stateMachineClientBusiness,
            Cyravex.Base.Services.ICatalogInfosService catalogInfosService,
            Cyravex.Base.Services.IAccessoryTypeService accessoryTypeService,
            Cyravex.Base.Services.IStatisticsService statisticsService,
            IUserSelectionService userSelectionService,
            Cyravex.ComponentModel.IChangeTrackingService changeTrackingService,
            Cyravex.Business.App.IApplicationMode applicationMode)
        {
            // The wrapper's properties are read once, at construction, so later changes to the
            // wrapper are not seen by this instance.
            _dialogService = serviceWrapper.DialogService;
            _popupService = serviceWrapper.PopupService;
            _textAppComponent = serviceWrapper.TextAppComponent;
            _localeAppComponent = serviceWrapper.LocaleAppComponent;
            _groupService = serviceWrapper.GroupService;
            _textProvider = serviceWrapper.TextProvider;
            _waitingPopUpService = serviceWrapper.InfoWaitingPopUpService;
            _deviceFactoryService = serviceWrapper.DeviceFactoryService;
            _productService = serviceWrapper.ProductService;
            _appSettings = appSettings;
            _commercialService = commercialService;
            _technicalCompareService = technicalCompareService;
            _messenger = messenger;
            _solutionGraph = solutionGraph;
            _stateMachineClientBusiness = stateMachineClientBusiness;
            _catalogInfosService = catalogInfosService;
            _accessoryTypeService = accessoryTypeService;
            _statisticsService = statisticsService;
            _userSelectionService = userSelectionService;
            _changeTrackingService = changeTrackingService;
            _applicationMode = applicationMode;
        }

        /// <inheritdoc />
        public override void ClearOptionalDouble(UserSelectionConfiguratorOptionalDouble element)
            => element.Value = element.MinValue;

        /// <inheritdoc />
        protected override void ClearOptionalInt(UserSelectionConfiguratorOptionalInt option)
            => option.Value = option.MinValue;

        /// <inheritdoc />
        protected override void ClearOptionalString(UserSelectionConfiguratorOptionalString option)
        {
            // Clearing depends on the option name rather than on the type alone, because these
            // options need a concrete value rather than an empty one.
            switch (option.Name)
            {
                // Both current totals are reset to the text "0.0", so a cleared total is still a
                // number in string form rather than empty.
                case "CurrentConsumptionSum":
                case "CurrentConsumptionMax":
                    option.Value = "0.0";
                    break;
                // The concurrency factor returns to the fixed key ConcurrencyFactor.100 instead of
                // being left without a selection.
                case "Dc24VoltConcurrencyFactor":
                    option.Value = "ConcurrencyFactor.100";
                    break;
                // Any other string option, including ones added later, falls back to the engine's
                // own ClearValue.
                default:
                    option.ClearValue();
                    break;
            }
        }

        /// <summary>
        /// Builds the option set for every element of the consumer lists. The order follows the
        /// nested list, then the assignment flags, then the business object, the two currents and
        /// the usable flag.
        /// </summary>
        private void InitializeList(IGraph model, UserSelectionConfiguratorListElement element)
        {
            // Elements later added to this nested list come back through InitializeListElement
            // under "Consumer.SubConsumers" and land here again, so sub-consumers get the same
            // options, including their own sub-list.
            UserSelectionConfiguratorCompositionHelper.AddList(model, "Consumer.SubConsumers", element, this);

            UserSelectionConfiguratorCompositionHelper.AddOptionBool(model, "Consumer.AssignToPsu", element, this, false);
            UserSelectionConfiguratorCompositionHelper.AddOptionBool(model, "Consumer.CanAssignToPsu", element, this, false);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "Consumer.SelectiveHedgingAssignment", element, this, false);

            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "Consumer.BusinessObject", element, this, false);
            // The two current options are added with identical arguments, so they are configured
            // alike; ClearOptionalDouble later resets each one to its MinValue.
            UserSelectionConfiguratorCompositionHelper.AddOptionDouble(model, "Consumer.CurrentConsumption", element, this, 0.0, 0.0, 4, false, true);
            UserSelectionConfiguratorCompositionHelper.AddOptionDouble(model, "Consumer.CurrentConsumptionMax", element, this, 0.0, 0.0, 4, false, true);

            UserSelectionConfiguratorCompositionHelper.AddOptionBool(model, "Consumer.ConsumerUsable", element, this, false);
        }

        /// <summary>
        /// Shared by all four module lists. The unit itself stores only an article number and the
        /// UseTreeId flag; the differences between those lists live in the view models.
        /// </summary>
        private void InitializeModuleConsumersUnit(IGraph model, UserSelectionConfiguratorListElement element)
        {
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "ModuleConsumersUnit.ArticleNumber", element, this, false);
            UserSelectionConfiguratorCompositionHelper.AddOptionBool(model, "ModuleConsumersUnit.UseTreeId", element, this, false);
        }

        /// <inheritdoc />
        public override ListElementViewModel CreateNewListElementViewModel(IUserSelectionConfiguratorCore core,
            UserSelectionConfiguratorListElement listElementModel)
        {
            // The view model is chosen by the name of the parent list, looked up through core, not
            // by anything on the element itself.
            switch (core.GetParentList(listElementModel).Name)
            {
                case "SelectivityModules.Units":
                    // Module units receive the SelectiveHedgingTypes value that matches their
                    // list, plus the full set of stored services.
                    return new ModuleConsumersUnitViewModel(core, listElementModel, Constants.SelectiveHedgingTypes.SelectivityModules, this._dialogService, this._popupService, this._productService, this._textAppComponent, this._localeAppComponent, this._appSettings, this._textProvider, this._commercialService, this._technicalCompareService, this._messenger, this._solutionGraph, this._stateMachineClientBusiness, this._groupService,
                        this._catalogInfosService, this._accessoryTypeService, this._statisticsService, this._userSelectionService, this._changeTrackingService, this._waitingPopUpService, this._deviceFactoryService, this._applicationMode);
                // The 48V list is the only one that uses SelectiveHedgingUnitViewModel, although
                // its elements get the same options as the other module lists.
                case "SelectivityModules48V.Units":
                    return new SelectiveHedgingUnitViewModel(core, listElementModel, Constants.SelectiveHedgingTypes.SelectivityModules48V, this._dialogService, this._popupService, this._productService, this._textAppComponent, this._localeAppComponent, this._appSettings, this._textProvider, this._commercialService, this._technicalCompareService, this._messenger, this._solutionGraph, this._stateMachineClientBusiness, this._groupService,
                        this._catalogInfosService, this._accessoryTypeService, this._statisticsService, this._userSelectionService, this._changeTrackingService, this._waitingPopUpService, this._deviceFactoryService, this._applicationMode);
                // CNX extension units reuse the module-consumer view model with their own hedging
                // type.
                case "CnxExtensionModules.Units":
                    return new ModuleConsumersUnitViewModel(core, listElementModel, Constants.SelectiveHedgingTypes.CnxExtensionModules, this._dialogService, this._popupService, this._productService, this._textAppComponent, this._localeAppComponent, this._appSettings, this._textProvider, this._commercialService, this._technicalCompareService, this._messenger, this._solutionGraph, this._stateMachineClientBusiness, this._groupService,
                        this._catalogInfosService, this._accessoryTypeService, this._statisticsService, this._userSelectionService, this._changeTrackingService, this._waitingPopUpService, this._deviceFactoryService, this._applicationMode);
                // This list builds the same view model as "CnxExtensionModules.Units", but the
                // object initializer then sets ModuleEditable and UnitRemovable to false after the
                // constructor has run.
                case "CnxExtensionModules.PsuConsumersUnits":
                    return new ModuleConsumersUnitViewModel(core, listElementModel, Constants.SelectiveHedgingTypes.CnxExtensionModules, this._dialogService, this._popupService, this._productService, this._textAppComponent, this._localeAppComponent, this._appSettings, this._textProvider, this._commercialService, this._technicalCompareService, this._messenger, this._solutionGraph, this._stateMachineClientBusiness, this._groupService,
                        this._catalogInfosService, this._accessoryTypeService, this._statisticsService, this._userSelectionService, this._changeTrackingService, this._waitingPopUpService, this._deviceFactoryService, this._applicationMode)
                    {
                        ModuleEditable = false,
                        UnitRemovable = false,
                    };
                // All five article lists, including accessories, share ArticleViewModel, which
                // needs only core and the element.
                case "PowerFailureBridging.UpsArticles.Units":
                case "PowerFailureBridging.Ups8600Articles.Units":
                case "PowerFailureBridging.Buf860Articles.Units":
                case "BufferModulesUnits":
                case "PowerFailureBridging.Accessories":
                    return new ArticleViewModel(core, listElementModel);
                // The top-level consumer lists and nested sub-consumers all use ConsumerViewModel,
                // matching the shared InitializeList option set.
                case "ConsumerList":
                case "Consumers":
                case "Consumer.SubConsumers":
                    return new ConsumerViewModel(core, listElementModel);
                // "BufferModuleItems" is accepted by InitializeListElement but has no case here,
                // so a request for it ends in this exception.
                default:
                    throw new PsuAssistantException("Tried to create ViewModel for unknown list type.");
            }
        }

        /// <inheritdoc />
        public override void InitializeListElement(IGraph model, UserSelectionConfiguratorList list, UserSelectionConfiguratorListElement element)
        {
            // Every list name handled here needs a matching case in CreateNewListElementViewModel.
            // "BufferModuleItems" is the one exception: PsuAssistantFactory creates its view model.
            switch (list.Name)
            {
                // These four module lists get the same options; they differ only in the view model
                // chosen in CreateNewListElementViewModel.
                case "SelectivityModules.Units":
                case "SelectivityModules48V.Units":
                case "CnxExtensionModules.Units":
                case "CnxExtensionModules.PsuConsumersUnits":
                    InitializeModuleConsumersUnit(model, element);
                    break;
                // InitializePowerFailureBridgingUnit adds a "PowerFailureBridging.Accessories"
                // list to each element. Accessory elements therefore come back here under that
                // name and receive the same options, including an accessories list of their own.
                case "PowerFailureBridging.UpsArticles.Units":
                case "PowerFailureBridging.Ups8600Articles.Units":
                case "PowerFailureBridging.Buf860Articles.Units":
                case "BufferModulesUnits":
                case "PowerFailureBridging.Accessories":
                    InitializePowerFailureBridgingUnit(model, element);
                    break;
                // Buffer items get a reduced option set without accessories or a sub-selection.
                case "BufferModuleItems":
                    this.InitializeBufferConfigListItem(model, element);
                    break;
                // Top-level consumers and sub-consumers share one initializer, which lets
                // consumers nest.
                case "ConsumerList":
                case "Consumers":
                case "Consumer.SubConsumers":
                    InitializeList(model, element);
                    break;
                // Any list name not listed above throws, so a new list type needs a case here and,
                // unless its view model is created elsewhere, one in
                // CreateNewListElementViewModel.
                default:
                    throw new PsuAssistantException("Tried to create list element for unknown list type.");
            }
        }

        /// <summary>
        /// Initializes the model element when loading a PSU-Assistant.
        /// </summary>
        private void InitializePowerFailureBridgingUnit(IGraph model, UserSelectionConfiguratorListElement element)
        {
            // The article number is stored as a string option and starts out empty.
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "PowerFailureBridging.ArticleNumber", element, this, false);
            // The article count is added with the arguments 0 and 99, where buffer items pass 0
            // and 6; ClearOptionalInt later resets the count to its MinValue.
            UserSelectionConfiguratorCompositionHelper.AddOptionInt(model, "PowerFailureBridging.ArticleCount", element, this, 0, 99, false);
            // The nested accessories list is initialized through InitializeListElement under its
            // own list name.
            UserSelectionConfiguratorCompositionHelper.AddList(model, "PowerFailureBridging.Accessories", element, this);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "PowerFailureBridging.SubUserSelection", element, this, false);
            // This flag is named "IsEditable" without the PowerFailureBridging prefix that the
            // other options here carry.
            UserSelectionConfiguratorCompositionHelper.AddOptionBool(model, "IsEditable", element, this, false);
        }

        /// <summary>
        /// Used only for "BufferModuleItems" and holds just an article number and a count, with no
        /// accessories, sub-selection or editable flag.
        /// </summary>
        private void InitializeBufferConfigListItem(IGraph model, UserSelectionConfiguratorListElement element)
        {
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "PowerFailureBridging.ArticleNumber", element, this, false);
            // The count arguments here are 0 and 6, compared with 0 and 99 for
            // power-failure-bridging units, so changing one initializer does not change the other.
            UserSelectionConfiguratorCompositionHelper.AddOptionInt(model, "PowerFailureBridging.ArticleCount", element, this, 0, 6, false);
        }
    }
}
