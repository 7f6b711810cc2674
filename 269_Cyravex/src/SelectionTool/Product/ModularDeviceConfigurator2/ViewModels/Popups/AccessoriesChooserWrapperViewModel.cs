/*
 * Hosts one of two accessory selectors in a popup and applies the user's choice to the configured
 * device. Refresh stores the article-only catalog items and picks the guided user-selector chooser
 * if any article names one through a product property; otherwise it uses the regular accessories
 * chooser. It then wires the content's SelectionChanged to the apply command's state. Applying
 * tries the regular path first and the guided path second. Each path may save the choice in the
 * core's accessory selection when UISettings.SaveAccessoryChoice is on, pushes the accessories
 * onto the selected slots' modules unless placing by catalog, and then closes the popup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleChooser;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleChooser.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleChooser.ViewModels;
using Cyravex.Base.Prism.SelectionTool.BaseModules.UserSelectorAccessoryChooser.ViewModels;
using Cyravex.Base.Prism.SelectionTool.Commands.Business;
using Cyravex.Base.Prism.SelectionTool.Commands.Business.ValueObjects;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Collections.Generic;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core.PersistenceManager;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Core;
using Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Core.UI;
using Microsoft.Practices.Prism.Commands;

namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.ViewModels.Popups
{
    // The guided accessory chooser (016), not this configurator's own MasterViewModel in the enclosing namespace.
    using MasterViewModel = Cyravex.Base.Prism.SelectionTool.BaseModules.UserSelectorAccessoryChooser.ViewModels.MasterViewModel;

    public class AccessoriesChooserWrapperViewModel : BasePopupViewModel
    {
        /// <summary>
        /// The active selector. Each Refresh that finds articles replaces it with a new instance.
        /// </summary>
        private IAccessorySelector _content;
        /// <summary>
        /// Article-only subset of the items given to the last Refresh. It is null before that and
        /// after Dispose, and it is read by content creation, FindArticle and both save paths.
        /// </summary>
        private IList<CatalogItem> _internalCatalogItems;
        /// <summary>
        /// Only the guided chooser receives this service.
        /// </summary>
        private IDialogService _dialogService;

        /// <summary>
        /// Initializes a new instance of the <see cref="AccessoriesChooserWrapperViewModel"/> class.
        /// </summary>
        /// <param name="core">The core.</param>
        /// <param name="dialogService">The dialog service.</param>
        public AccessoriesChooserWrapperViewModel(ConfiguratorCore core, IDialogService dialogService)
            : base(core, PopupTypes.AccessoriesChooser)
        {
            _dialogService = dialogService;
        }

        #region Properties

        /// <summary>
        /// Gets the apply selection command.
        /// </summary>
        /// <value>
        /// The apply selection command.
        /// </value>
        public DelegateCommand ApplySelectionCommand { get; private set; }

        public IAccessorySelector Content
        {
            get
            {
                return _content;
            }
            private set
            {
                // Equals-based guard, so assigning the same selector raises no change
                // notification.
                if (Equals(value, _content))
                {
                    return;
                }

                _content = value;
                RaisePropertyChanged("Content");
            }
        }

        public bool IsArticlesSelected
        {
            // True only when the last Refresh filtered its input down to an empty list, which is
            // the case that also sets CloseAgain. It is false before any Refresh stores a list and
            // after Dispose.
            get { return _internalCatalogItems != null && !_internalCatalogItems.Any(); }
        }

        #endregion

        #region Methods

        private void DefineAccessoriesChooserContent(ArticleChooserMetaInfos metaInfos)
        {
            // The regular chooser is seeded with the Mlfb of every stored article.
            Content = new AccessoriesChooserViewModel(_internalCatalogItems.Select(c => c.Mlfb), metaInfos);
        }

        private void DefineUserSelectorAccessoryChooserContent(string userSelectorAccessoryChooser)
        {
            // The persistence manager is anchored on the article FindArticle resolves.
            var persistenceManager = CreatePersistenceManager();
            Content = new MasterViewModel(userSelectorAccessoryChooser, persistenceManager, _dialogService);
        }

        private UserSelectorAccessoryChooserPersistenceManager CreatePersistenceManager()
        {
            return new UserSelectorAccessoryChooserPersistenceManager(FindArticle(),
                ServiceHelper.UserSelectionService);
        }

        /// <summary>
        /// Prefers the module plugged into the first selected slot and falls back to the first
        /// stored catalog item. The result is null when there is no plugged module and no stored
        /// item.
        /// </summary>
        private Identifiable FindArticle()
        {
            Identifiable article = null;

            var slot = Core.SelectedSlots.FirstOrDefault();
            if (slot != null)
            {
                article = slot.PluggedModule(ServiceHelper.SolutionGraph);
            }
            if (null == article)
            {
                article = _internalCatalogItems.FirstOrDefault();
            }
            return article;
        }

        public override void Dispose()
        {
            base.Dispose();
            // Clearing after base disposal makes IsArticlesSelected read false from here on.
            _internalCatalogItems = null;
        }

        private bool OnApplySelectionCommandCanExecute()
        {
            // Without content the apply command is disabled; otherwise the content decides.
            return Content != null && Content.ApplySelectionCommandCanExecute();
        }

        private void OnApplySelectionCommandExecute()
        {
            // A direct call that fails the can-execute check just closes the popup, blocking until
            // the close task finishes.
            if (!OnApplySelectionCommandCanExecute())
            {
                ClosePopupCommand.Execute(null).ConfigureAwait(false).GetAwaiter().GetResult();
                return;
            }

            // The guided path is only tried when the content is not the regular chooser.
            if (!TryApplyAsRegularAccessorySelection())
            {
                TryApplyAsAccessoryUserSelection();
            }
        }

        private bool TryApplyAsAccessoryUserSelection()
        {
            // Guided path: it only runs when Content is the user-selector chooser.
            if (!(Content is MasterViewModel content))
            {
                return false;
            }

            var properties = new Dictionary<string, string>();
            if (content.PersistenceManager.Mlfbs != null)
            {
                // Mlfbs holds (article, count) tuples, and each one is expanded into repeated
                // entries. For example, ("A",2) and ("B",1) become A, A, B.
                var articles = content.PersistenceManager.Mlfbs.SelectMany(tuple => Enumerable.Repeat(tuple.Item1, tuple.Item2)).ToList();

                if (UISettings.SaveAccessoryChoice)
                {
                    // The "UserSelections" entry is only added when saving, so the replacement
                    // below carries it only in that case.
                    var userSelectionString = UserSelectionHelper.GetFormattedUserSelections(
                        content.PersistenceManager.Model);
                    properties.Add("UserSelections", userSelectionString);

                    // The chooser string takes the place of the accessory type, and the group-less
                    // overload is used.
                    SaveAccessoryChoice(_internalCatalogItems, content.UserSelectorAccessoryChooser, articles,
                        properties);
                }

                // In place-by-catalog mode the choice is only remembered, and no module is
                // changed.
                if (!Core.IsPlaceByCatalog)
                {
                    ReplaceAccessoriesInBusinesContext(articles, properties);
                }
            }

            // The popup closes with the chooser string as its result even when Mlfbs is null and
            // nothing was saved or replaced. Wait blocks the caller.
            ClosePopupCommand?.Execute(content.UserSelectorAccessoryChooser).Wait();
            return true;
        }

        private bool TryApplyAsRegularAccessorySelection()
        {
            // Regular path: it only runs when Content is the regular accessories chooser.
            if (!(Content is AccessoriesChooserViewModel content))
            {
                return false;
            }

            var properties = new Dictionary<string, string>();
            var articles = content.SelectedAccessories.ToList();
            var graphPathValues = content.SelectedGraphPathValues.ToList();

            // This runs before saving and replacing, so both see the optional serialized
            // graph-path entry.
            AddGraphPathValuesProperty(properties, graphPathValues, content, _internalCatalogItems);

            if (UISettings.SaveAccessoryChoice)
            {
                // This overload also records the id of the selected accessory group.
                SaveAccessoryChoice(_internalCatalogItems, content.SelectedAccessoryGroup.AccessoryGroup,
                    content.AccessoryType,
                    articles, properties);
            }

            if (!Core.IsPlaceByCatalog)
            {
                ReplaceAccessoriesInBusinesContext(articles, properties, graphPathValues);
            }

            // Closes with the accessory type as the result, blocking until done.
            ClosePopupCommand?.Execute(content.AccessoryType).ConfigureAwait(false).GetAwaiter()
                .GetResult();
            return true;
        }

        private void AddGraphPathValuesProperty(Dictionary<string, string> properties,
             IEnumerable<KeyValuePair<string, IScalarTypeDictionary<string, object>>> graphPathValues,
             AccessoriesChooserViewModel accessoriesChooserViewModel, IEnumerable<CatalogItem> catalogItems)
        {
            // The values are serialized before the guards, even when nothing is added.
            var serializedPathValues = new GraphPathSerializer().Serialize(graphPathValues);
            var accessoryType = accessoriesChooserViewModel.AccessoryType;
            if (catalogItems == null)
            {
                return;
            }

            if (string.IsNullOrEmpty(accessoryType))
            {
                return;
            }

            // The entry is only stored when the product defines SaveGraphPathValues as true for
            // this accessory type. It is keyed by the accessory type itself.
            if (!ServiceHelper.ProductService.GetPropertyValueById(accessoryType, "SaveGraphPathValues", false)
                    .AsBool())
            {
                return;
            }

            properties.Add(accessoryType, serializedPathValues);
        }

        private void OnSelectionChanged()
        {
            RefreshCommand();
        }

        public override void Refresh(object additionalInfos)
        {
            base.Refresh(additionalInfos);

            // A non-list or empty argument marks the popup to close again and leaves the previous
            // Content in place.
            if (!(additionalInfos is IList<CatalogItem> catalogItems) || !catalogItems.Any())
            {
                CloseAgain = true;
                return;
            }

            // The filtered list is stored even when it is empty, before the emptiness check below.
            _internalCatalogItems = catalogItems.Where(item => item.IsArticle).ToList();
            if (!_internalCatalogItems.Any())
            {
                CloseAgain = true;
                return;
            }

            var metaInfos = new ArticleChooserMetaInfos
            {
                AccessoryTypeService = ServiceHelper.AccessoryTypeService,
                ConfigurationWizardService = ServiceHelper.ConfigurationWizardService,
                LocaleAppComponent = ServiceHelper.CultureService,
                ProductService = ServiceHelper.ProductService,
                SolutionGraph = ServiceHelper.SolutionGraph,
                MlfbSearchService = ServiceHelper.MlfbSearchService,
                Slots = Core.SelectedSlots,
                DeviceTypeId = null,
            };

            // Select is lazy, so lookups stop at the first article whose
            // UserSelectorAccessoryChooser property is non-null. That article alone picks the
            // guided chooser.
            var userSelectorAccessoryChoosers = _internalCatalogItems
                .Select(catalogItem => ServiceHelper.ProductService.GetPropertyValueById(catalogItem.Mlfb, "UserSelectorAccessoryChooser", false))
                .Where(item => !item.IsNull)
                .FirstOrDefault();
            if (userSelectorAccessoryChoosers != null)
            {
                string content = userSelectorAccessoryChoosers.AsString(null, false);
                DefineUserSelectorAccessoryChooserContent(content);
            }
            else
            {
                DefineAccessoriesChooserContent(metaInfos);
            }

            // This subscription is undone in UnregistEvents.
            Content.SelectionChanged += OnSelectionChanged;
            Content.Refresh();

            RefreshCommand();
        }

        internal override void RefreshCommand()
        {
            base.RefreshCommand();

            // The null check covers the command not yet being registered or already unregistered.
            ApplySelectionCommand?.RaiseCanExecuteChanged();
        }

        internal override void RegistCommands()
        {
            base.RegistCommands();

            // The command exists only between RegistCommands and UnregistCommands.
            ApplySelectionCommand = new DelegateCommand(
                OnApplySelectionCommandExecute,
                OnApplySelectionCommandCanExecute);
        }

        private void ReplaceAccessoriesInBusinesContext(IEnumerable<string> accessoriesMlfbs, Dictionary<string, string> properties)
        {
            // Without graph-path values, an empty list is passed on.
            ReplaceAccessoriesInBusinesContext(accessoriesMlfbs, properties,
                new List<KeyValuePair<string, IScalarTypeDictionary<string, object>>>());
        }

        private void ReplaceAccessoriesInBusinesContext(IEnumerable<string> accessoriesMlfbs, Dictionary<string, string> properties, IEnumerable<KeyValuePair<string, IScalarTypeDictionary<string, object>>> graphPathValues)
        {
            var command = new ReplaceAccessoriesCommand();
            // The inputs are materialized once, so every ModuleAccessories entry shares the same
            // list instances and the same properties dictionary.
            var accessoriesMlfbsList = accessoriesMlfbs as IList<string> ?? accessoriesMlfbs.ToList();
            var graphPathValuesList = graphPathValues as IList<KeyValuePair<string, IScalarTypeDictionary<string, object>>> ?? graphPathValues.ToList();
            // A slot only gets an entry when it has a plugged module whose Mlfb has an accessory
            // type for that slot.
            foreach (Slot slot in Core.SelectedSlots)
            {
                Module module = slot.PluggedModule(ServiceHelper.SolutionGraph);
                if (null == module)
                {
                    continue;
                }

                var hasAccessories = ServiceHelper.AccessoryTypeService.HasAccessoriesType(ServiceHelper.SolutionGraph,
                    module.Mlfb, slot);

                if (!hasAccessories)
                {
                    continue;
                }

                var accessories = new ModuleAccessories
                {
                    Accessories = accessoriesMlfbsList,
                    Target = module,
                    Properties = properties,
                    GraphPathValues = graphPathValuesList
                };

                command.Accessories.Add(accessories);
            }

            // If no slot qualified, nothing runs and CanSelectNextSlot keeps its value.
            if (!command.Accessories.Any())
            {
                return;
            }

            // This is cleared before the command executes against the current device.
            Core.CanSelectNextSlot = false;
            command.Device = Core.CurrentDevice;
            command.Execute(null);
        }

        /// <summary>
        /// Group-aware save. An empty accessory type throws. A null item list or null group returns
        /// without touching the selection or the user-changed flag.
        /// </summary>
        private void SaveAccessoryChoice(IEnumerable<CatalogItem> catalogItems, IBusinessObject selectedAccessoryGroup,
            string accessoryType,
            IEnumerable<string> articles, Dictionary<string, string> properties)
        {
            if (string.IsNullOrEmpty(accessoryType))
            {
                throw new ArgumentNullException("accessoryType");
            }

            if (catalogItems == null)
            {
                return;
            }

            if (selectedAccessoryGroup == null)
            {
                return;
            }

            // The selection for this accessory type comes from the core, and its fields are
            // overwritten below.
            var selection = Core.GetAccessoriesSelection(accessoryType, true);

            selection.CatalogMlfbs = catalogItems.Select(item => item.Mlfb).ToList();
            selection.SelectedGroupId = selectedAccessoryGroup.Id;
            selection.AccessoryMlfbs = articles.ToList();
            // The new properties are added into the selection's existing collection rather than
            // replacing it.
            selection.Properties.Add(properties);

            // Remember that it was the user's choise to do the accessories
            Core.AccessoryChangedByUser = true;
            // The flag is set before listeners are told about the update for the current device
            // type.
            ServiceHelper.AccessoryTypeService.RaiseAccessoriesSelectionUpdated(accessoryType,
                Core.CurrentDevice.DeviceTypeId);
        }

        /// <summary>
        /// Group-less save used by the guided path. Unlike the other overload, it leaves
        /// SelectedGroupId alone and assigns the passed dictionary itself as Properties.
        /// </summary>
        private void SaveAccessoryChoice(IEnumerable<CatalogItem> catalogItems, string accessoryType,
    IEnumerable<string> articles, Dictionary<string, string> properties)
        {
            if (string.IsNullOrEmpty(accessoryType))
            {
                throw new ArgumentNullException("accessoryType");
            }

            if (catalogItems == null)
            {
                return;
            }

            var selection = Core.GetAccessoriesSelection(accessoryType, true);
            selection.CatalogMlfbs = catalogItems.Select(item => item.Mlfb).ToList();
            selection.Properties = properties;

            selection.AccessoryMlfbs = articles.ToList();

            // Remember that it was the user's choise to do the accessories
            Core.AccessoryChangedByUser = true;
            ServiceHelper.AccessoryTypeService.RaiseAccessoriesSelectionUpdated(accessoryType,
                Core.CurrentDevice.DeviceTypeId);
        }

        internal override void UnregistCommands()
        {
            base.UnregistCommands();

            ApplySelectionCommand = null;
        }

        internal override void UnregistEvents()
        {
            base.UnregistEvents();

            // Content is null if no Refresh ever defined it.
            if (Content != null)
            {
                Content.SelectionChanged -= OnSelectionChanged;
            }
        }

        #endregion
    }
}
