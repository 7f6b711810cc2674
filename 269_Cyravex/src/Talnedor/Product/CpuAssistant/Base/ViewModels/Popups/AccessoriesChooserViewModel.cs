/*
 * Hosts one of two accessory choosers for a single catalog article inside a popup and turns the
 * user's choice into an AccessoriesSelection when the popup is accepted. The constructor picks the
 * chooser once. If a product property on the article's Mlfb names a user-selector file, the
 * user-selector chooser is used; otherwise the classic chooser is built from the core's services
 * and CPU slot. The chooser's SelectionChanged event refreshes the popup commands, so the accept
 * button follows ApplySelectionCommandCanExecute. On accept, the shape of the result depends on
 * the chooser type, and Dispose detaches from the chooser.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleChooser;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleChooser.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleChooser.ViewModels;
using Cyravex.Base.Prism.SelectionTool.BaseModules.UserSelectorAccessoryChooser.ViewModels;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Business.Services;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Collections;
using Cyravex.Collections.Generic;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core.PersistenceManager;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Product.CpuAssistant.Core;
using Cyravex.Talnedor.Product.CpuAssistant.Core.ValueObjects;
using Cyravex.Windows.Prism.Popup;
using ClassicAccessoriesChooserViewModel = Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleChooser.ViewModels.AccessoriesChooserViewModel;

namespace Cyravex.Talnedor.Product.CpuAssistant.Base.ViewModels.Popups
{
    internal class AccessoriesChooserViewModel : BasePopupViewModel
    {
        private readonly ICatalogItem _catalogItem;
        private readonly ICpuAssistantCore _core;

        private readonly IDialogService _dialogService;

        public AccessoriesChooserViewModel(ICatalogItem catalogItem, ICpuAssistantCore core, IDialogService dialogService)
        {
            _dialogService = dialogService;
            _catalogItem = catalogItem;
            _core = core;
            // Initialize reads _core, _catalogItem and _dialogService, so it must stay after the
            // assignments above.
            Initialize();
        }

        public IAccessorySelector AccessorySelector { get; private set; }

        /// <summary>
        /// Creates a new instance of the classic accessories chooser view model.
        /// </summary>
        /// <param name="metaInfos">Holds the required meta infos to create the accessory chooser. </param>
        private IAccessorySelector CreateClassicChooser(ArticleChooserMetaInfos metaInfos)
        {
            // The chooser is given a one-element sequence holding only this article's Mlfb.
            return new ClassicAccessoriesChooserViewModel(_catalogItem.Mlfb.Yield(), metaInfos);
        }

        /// <summary>
        /// Creates new instance of the user selector accessory chooser view model.
        /// </summary>
        /// <param name="userSelectorAccessoryChooser">Holds the user selector file of the accessory chooser. </param>
        private IAccessorySelector CreateUserSelectorChooser(string userSelectorAccessoryChooser)
        {
            // The persistence manager is bound to this article and to the core's user selection
            // service. Its Mlfbs and Model are read back in GetUserSelectorAccessoriesSelection.
            var persistenceManager = new UserSelectorAccessoryChooserPersistenceManager(_catalogItem.Item, _core.UserSelectionService);
            return new MasterViewModel(userSelectorAccessoryChooser, persistenceManager, _dialogService);
        }

        public override void Dispose()
        {
            base.Dispose();

            // Detaching the handler stops the chooser from calling RefreshCommands on this
            // disposed popup.
            if (AccessorySelector != null)
            {
                AccessorySelector.SelectionChanged -= OnAccessorySelectorChanged;
            }
        }

        /// <summary>
        /// Gets instance of <see cref="ArticleChooserMetaInfos"/>
        /// </summary>
        private ArticleChooserMetaInfos GetArticleChooserMetaInfos()
        {
            // The classic chooser works against the core's services and is limited to a single
            // slot, the CPU slot supplied by the core.
            return new ArticleChooserMetaInfos
            {
                AccessoryTypeService = _core.AccessoryTypeService,
                ConfigurationWizardService = _core.ConfigurationWizardService,
                LocaleAppComponent = _core.CultureService,
                ProductService = _core.ProductService,
                SolutionGraph = _core.SolutionGraph,
                MlfbSearchService = _core.MlfbSearchService,
                Slots =  _core.GetCpuSlot().Yield()
            };
        }

        /// <summary>
        /// Gets instance of <see cref="AccessoriesSelection"/> for classic accessory chooser.
        /// </summary>
        public AccessoriesSelection GetClassicAccessoriesSelection()
        {
            // Returns null when the active chooser is the user-selector one, so the caller must
            // use the getter that matches the chooser type.
            if (AccessorySelector is not ClassicAccessoriesChooserViewModel accessorySelector)
            {
                return null;
            }

            var accessoriesSelection = new AccessoriesSelection
            {
                Accessories = accessorySelector.SelectedAccessories
            };

            var graphPathValues = GetGraphPathValues(accessorySelector.SelectedGraphPathValues, accessorySelector.AccessoryType);
            // Graph path values are stored, keyed by the accessory type, only when serialization
            // produced a non-empty string. Otherwise Properties gets no entry for that key.
            if(!string.IsNullOrEmpty(graphPathValues))
            {
                accessoriesSelection.Properties.Add(accessorySelector.AccessoryType, graphPathValues);
            }
            return accessoriesSelection;
        }

        /// <summary>
        /// Gets serialized graph path values, if the "SaveGraphPathValues"-property is true on the given accessory.
        /// </summary>
        /// <param name="graphPathValues">The graph path values.</param>
        /// <param name="accessoryType">The accessory type.</param>
        /// <returns>Serialized graph path values, if property is true, otherwise null.</returns>
        private string GetGraphPathValues(IEnumerable<KeyValuePair<string, IScalarTypeDictionary<string, object>>> graphPathValues, string accessoryType)
        {
            // Without an accessory type there is no product entry to query, so nothing is saved.
            if(string.IsNullOrEmpty(accessoryType))
            {
                return null;
            }

            // SaveGraphPathValues defaults to false when the product does not define it, so saving
            // is opt-in per accessory type.
            var saveValues = _core.ProductService.GetPropertyValueById(accessoryType, "SaveGraphPathValues", false).AsBool();

            if(saveValues)
            {
                return new GraphPathSerializer().Serialize(graphPathValues);
            }

            return null;
        }


        private string GetUserSelectionString(Graph.IGraph persistenceManagerModel)
        {
            // A null model throws ArgumentNullException rather than yielding an empty selection
            // string.
            ArgumentNullException.ThrowIfNull(persistenceManagerModel, nameof(persistenceManagerModel));
            return UserSelectionHelper.GetFormattedUserSelections(persistenceManagerModel);
        }

        /// <summary>
        /// Gets instance of <see cref="AccessoriesSelection"/> for a user selector accessory chooser
        /// </summary>
        private AccessoriesSelection GetUserSelectorAccessoriesSelection()
        {
            if (AccessorySelector is not MasterViewModel accessorySelector)
            {
                return null;
            }

            // Each Mlfbs tuple holds an Mlfb and a count, and the count is expanded by repetition:
            // (A, 2) and (B, 1) give A, A, B. The LINQ query is lazy, so it is evaluated against
            // the manager's Mlfbs when Accessories is enumerated.
            var accessoriesSelection = new AccessoriesSelection
            {
                Accessories = accessorySelector.PersistenceManager.Mlfbs.SelectMany(tuple => Enumerable.Repeat(tuple.Item1, tuple.Item2))
            };

            var userSelection = GetUserSelectionString(accessorySelector.PersistenceManager.Model);
            // The formatted user selections are always added under the UserSelections key, even
            // when no accessories were chosen.
            accessoriesSelection.Properties.Add("UserSelections", userSelection);

            return accessoriesSelection;
        }

        /// <summary>
        /// Gets the necessary components to initialize the accessory chooser.
        /// </summary>
        private void Initialize()
        {
            var metaInfos = GetArticleChooserMetaInfos();
            var userSelectorAccessoryChooser = _core.ProductService.GetPropertyValueById(_catalogItem.Mlfb, "UserSelectorAccessoryChooser", false)
                                                    .AsString(null, false);

            // An empty or missing UserSelectorAccessoryChooser value falls back to the classic
            // chooser.
            AccessorySelector = !string.IsNullOrEmpty(userSelectorAccessoryChooser)
                                    ? CreateUserSelectorChooser(userSelectorAccessoryChooser)
                                    : CreateClassicChooser(metaInfos);

            // The handler is attached before Refresh, so a selection change raised during the
            // first refresh already updates the commands.
            AccessorySelector.SelectionChanged += OnAccessorySelectorChanged;
            AccessorySelector.Refresh();
        }
        protected override bool OnAcceptCommandCanExecute()
        {
            // Without a chooser the accept command stays disabled.
            return AccessorySelector?.ApplySelectionCommandCanExecute() ?? false;
        }

        protected override void OnAcceptCommandExecute()
        {
            if (AccessorySelector == null)
            {
                // The popup closes with the exception state and a CpuAssistantException as its
                // result, instead of an accepted selection.
                ClosePopup(PopupCloseStates.Exception, new CpuAssistantException("AccessorySelector is null"));
                return;
            }

            // The flag decides which getter runs. Each getter returns null when the chooser is not
            // of its type, so the accepted result can be null.
            var accessoriesSelection = AccessorySelector.IsUserSelectionSlector
                                           ? GetUserSelectorAccessoriesSelection()
                                           : GetClassicAccessoriesSelection();

            ClosePopup(PopupCloseStates.Accepted, accessoriesSelection);
        }

        private void OnAccessorySelectorChanged()
        {
            RefreshCommands();
        }
    }
}
