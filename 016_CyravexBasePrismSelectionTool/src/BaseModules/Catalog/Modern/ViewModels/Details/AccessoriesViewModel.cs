/*
 * Shows the accessory choices for one catalog item, together with an optional quantity multiplier.
 * The constructor first builds the accessory state. It wraps the item's accessory reader in an
 * AccessoryTypeItem, runs the pre-map, filter and restore helpers against the solution graph, and
 * creates one group view model per accessory group. After that it reads the multiplier from the
 * meta infos and pushes its value into the accessory item as "MultiplierOption". Later
 * MultiplierValue changes are clamped and pushed the same way, and option changes raised by the
 * accessory item refresh the selected group. An item with neither a multiplier nor an accessory
 * structure is flagged as auto-selected.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Cyravex.Base.Extensions;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.Helper;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections.Generic;
using Cyravex.ComponentModel;
using Cyravex.Messaging;
using Cyravex.Shared.Units;
using Cyravex.Text;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Base.Locale;
using Cyravex.Base.SelectionTool;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Text;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.ValueObjects.ModuleAccessories;
using Cyravex.Collections;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ViewModels.Details
{
    internal class AccessoriesViewModel : CatalogItemViewModel
    {
        private const string SelectArticle = "Catalog.Accessories.SelectArticle";
        private const string SelectArticleAndAccessories = "Catalog.Accessories.SelectArticleAndAccessories";

        private const string NumberMultiplierTextId = "MDC.Multiplier.ArticleCount";

        private const string MeterMultiplierTextId = "Catalog.Accessories.Multiplier.Meter";

        private readonly Multiplier _multiplier;
        private ObservableCollection<Accessories.GroupViewModel> _accessoriesGroups;
        private AccessoryTypeItem _accessoryTypeItem;
        private readonly IAccessoryTypeService _accessoryTypeService;
        private double _multiplierValue;
        private readonly ISolutionGraph _solutionGraph;
        /// <summary>
        /// Only CheckAutoSelect sets this, and it stays false unless both the multiplier and the
        /// accessory item are null.
        /// </summary>
        internal bool IsAutoSelected;
        private readonly IConfigurationWizardService _configurationWizardService;


        public AccessoriesViewModel(ICatalogItem catalogItem, CatalogMetaInfos metaInfos, IDialogService dialogService, IPopupService popupService, IProductService productService, ITextAppComponent textAppComponent, ILocaleAppComponent localeAppComponent, IAppSettings appSettings, ITextProvider<string> textProvider, IMessenger messenger, ISolutionGraph solutionGraph, IStateMachineClientBusiness stateMachineClientBusiness, ICommercialService commercialService, ITechnicalCompareService technicalCompareService, IAccessoryTypeService accessoryTypeService, IStatisticsService statisticsService, IUserSelectionService userSelectionService, 
            IChangeTrackingService changeTrackingService, IInfoWaitingPopUpService waitingPopUpService, IDeviceFactoryService deviceFactoryService, IConfigurationWizardService configurationWizardService)
            : base(catalogItem, metaInfos, dialogService, popupService, productService, textAppComponent, localeAppComponent, appSettings, textProvider, messenger, solutionGraph, stateMachineClientBusiness, commercialService, technicalCompareService, accessoryTypeService, statisticsService, userSelectionService, 
                changeTrackingService, waitingPopUpService, deviceFactoryService, null, null)
        {
            _accessoryTypeService = accessoryTypeService;
            _configurationWizardService = configurationWizardService;
            _solutionGraph = solutionGraph;
            // This runs before the multiplier is read, so its own UpdateMultiplierOption call
            // pushes 0. The later call in this constructor pushes the real value.
            GetAccessoriesState();
            // RequestMultiplier is optional. Without it there is no multiplier, and
            // MultiplierValue stays 0.
            _multiplier = MetaInfos.RequestMultiplier?.Invoke(catalogItem);
            _multiplierValue = _multiplier?.Value.AsDouble() ?? 0;
            UpdateMultiplierOption();
            // This must come last, because it checks the results of both the accessory setup and
            // the multiplier lookup.
            CheckAutoSelect();
        }

        /// <summary>
        /// Each article number from the accessory item becomes an "Article" catalog item whose
        /// parent is this view model's CatalogItem. It yields nothing when there is no accessory
        /// structure.
        /// </summary>
        public IEnumerable<CatalogItem> Accessories =>
            _accessoryTypeItem?.GetArticles().Select(articleMlfb =>
                new CatalogItem(articleMlfb, null, null, "Article", CatalogItem, true)) ?? Enumerable.Empty<CatalogItem>();

        public IEnumerable<KeyValuePair<string, IScalarTypeDictionary<string, object>>> AccessoriesGraphPathValues =>
            _accessoryTypeItem?.AccessoryTypeReader.GetGraphPathValues() ?? Enumerable.Empty<KeyValuePair<string, IScalarTypeDictionary<string, object>>>();

        /// <summary>
        /// The collection is created on first access, so GetAccessoriesState can fill it during
        /// construction.
        /// </summary>
        public ObservableCollection<Accessories.GroupViewModel> AccessoriesGroups => _accessoriesGroups ?? (_accessoriesGroups = new ObservableCollection<Accessories.GroupViewModel>());

        /// <summary>
        /// Without an accessory structure, only the article itself can be chosen, so the plain
        /// selection text is used.
        /// </summary>
        public string ChoiceText => TextProvider.GetText(_accessoryTypeItem == null ? SelectArticle : SelectArticleAndAccessories);

        public Multiplier CurrentMultiplier
        {
            get
            {
                if (_multiplier == null)
                    return null;

                // Before returning, the getter writes the current, possibly user-edited
                // MultiplierValue into Value with the multiplier's own unit.
                var multiplier = _multiplier;
                multiplier.Value = ValueWithUnit.Create(MultiplierValue, _multiplier.Unit);
                return multiplier;
            }
        }

        public string MultiplierText
        {
            get
            {
                if (_multiplier == null)
                    return null;

                // Only the Number and Meter units have a label. Any other unit throws
                // CatalogPresenterException.
                if (_multiplier.Unit == Unit.Number)
                    return TextProvider.GetText(NumberMultiplierTextId);

                if (_multiplier.Unit == Unit.Meter)
                    return TextProvider.GetText(MeterMultiplierTextId);

                else
                    throw new CatalogPresenterException($"Text for the unit '{_multiplier.Unit}' is not specified.");
            }
        }

        public string MultiplierUnit => _multiplier.Unit.Name;

        public double MultiplierValue
        {
            get => _multiplierValue;
            set
            {
                // Without a RequestMultiplier callback, the value is not changed.
                if (MetaInfos.RequestMultiplier == null)
                    return;

                // The value is clamped into the multiplier's range. For example, with Min 1 and
                // Max 10, setting 15 stores 10 and setting 0 stores 1.
                if (value < _multiplier.Min)
                    _multiplierValue = _multiplier.Min;
                else if (value > _multiplier.Max)
                    _multiplierValue = _multiplier.Max;
                else
                    _multiplierValue = value;

                RaisePropertyChanged(nameof(MultiplierValue));
                // The clamped value is also sent to the accessory item, so its options follow the
                // multiplier.
                UpdateMultiplierOption();
            }
        }

        public Accessories.GroupViewModel SelectedAccessoryGroup
        {
            // Finds the group view model that wraps the accessory item's currently selected group.
            // If nothing matches, the result is null.
            get => AccessoriesGroups.FirstOrDefault(a => a.AccessoryItem == _accessoryTypeItem.SelectedAccessoryGroup);
            set
            {
                var selectedAccessoryGroup = value?.AccessoryItem;
                _accessoryTypeItem.SwitchAccessoryGroup(selectedAccessoryGroup);
                // After the switch this getter resolves again, so Refresh acts on the newly
                // selected group.
                SelectedAccessoryGroup?.Refresh();
                RaisePropertyChanged(nameof(SelectedAccessoryGroup));
            }
        }

        private void CheckAutoSelect()
        {
            if (_multiplier is null && _accessoryTypeItem is null)
                IsAutoSelected = true;
        }

        /// <inheritdoc />
        public override void Dispose()
        {
            base.Dispose();

            // The handler was subscribed only when an accessory structure existed, so there is
            // nothing to remove otherwise.
            if (_accessoryTypeItem is not null)
                _accessoryTypeItem.OptionChanged -= OnAccessoryOptionChanged;
        }

        private void GetAccessoriesState()
        {
            var accessoryTypeReader = _accessoryTypeService.GetAccessoryTypeReader(CatalogItem.Mlfb, MetaInfos.AccessoriesInputOptions);
            // Without an accessory structure, _accessoryTypeItem stays null, and every member that
            // uses it falls back to its empty or default case.
            if (!accessoryTypeReader.HasAccessoryStructure)
                return;

            _accessoryTypeItem = new AccessoryTypeItem(AccessoryTypeService, _configurationWizardService, ProductService, SolutionGraph, LocaleAppComponent, accessoryTypeReader);
            UpdateMultiplierOption();

            var device = BusinessStateClient.GetSelectedDevice();
            // Looks up a stored accessory choice keyed by the accessory type and the selected
            // device's type id.
            AccessoriesSelectionItem accessoriesSelection =
                _accessoryTypeService.GetExistingAccessoryChoice(_accessoryTypeItem.AccessoryType, device.DeviceTypeId);

            // Setting the product property "DontCacheAccessoriesSelection" discards the stored
            // choice, so the helpers below receive null.
            if (ProductService.GetPropertyValueById(_accessoryTypeItem.AccessoryType, "DontCacheAccessoriesSelection", false).AsBool())
                accessoriesSelection = null;

            // PreMap, Filter and Restore run in this order on the same solution graph. Restore
            // also receives the graph path values carried in the meta infos.
            AccessoriesHelper.PreMap(accessoriesSelection, _accessoryTypeService, _solutionGraph);

            AccessoriesHelper.Filter(_accessoryTypeItem, _solutionGraph);

            AccessoriesHelper.Restore(_accessoryTypeItem, MetaInfos.AccessoriesGraphPathValues, accessoriesSelection, _solutionGraph);

            // Each accessory group gets a group view model holding one option view model per
            // option, all sharing the same accessory item.
            AccessoriesGroups.AddRange(_accessoryTypeItem.AccessoryGroups.Select(group =>
            {
                var accessoriesGroupViewModel = new Accessories.GroupViewModel(@group, _accessoryTypeItem);
                accessoriesGroupViewModel.Options.AddRange(_accessoryTypeItem.GetOptions(@group).Select(option => new Accessories.OptionViewModel(option, _accessoryTypeItem)));
                return accessoriesGroupViewModel;
            }));

            // The subscription is made only after restoring and building the groups, so option
            // changes made during that setup do not reach the handler.
            _accessoryTypeItem.OptionChanged += OnAccessoryOptionChanged;
        }

        private void OnAccessoryOptionChanged(Cyravex.Business.Model.IBusinessObject option)
        {
            ArgumentNullException.ThrowIfNull(option, nameof(option));

            // The selected group is refreshed only when the changed option is one of its own
            // options. Changes in other groups are ignored.
            if (SelectedAccessoryGroup?.Options.Select(accessoriesOption => accessoriesOption.AccessoryItem).Contains(option) == true)
                SelectedAccessoryGroup?.Refresh();
        }

        private void UpdateMultiplierOption()
        {
            // When there is no accessory structure, this does nothing.
            _accessoryTypeItem?.EditOption("MultiplierOption", MultiplierValue, EditOptionMode.User);
        }
    }
}
