/*
 * Collects the catalog items marked for comparison and opens a modal comparison popup for them.
 * Items enter and leave the list only through CompareItemMessage notifications that carry this
 * view model's MetaInfos as token. Each change re-raises ShowCompareBar and refreshes
 * OpenCompareCommand, which is enabled only once at least two items are collected. Confirming the
 * popup with a CatalogItem as its result publishes a SelectCatalogItemsMessage. The messenger
 * subscription made in the constructor is removed in Dispose, and OpenCompareCommand exists only
 * between RegistCommands and UnregistCommands.
 */
using System;
using System.Collections.ObjectModel;
using Cyravex.Base.Prism;
using Microsoft.Practices.Prism.Commands;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.Views.Popups;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Base.Services;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Messaging;
using Cyravex.Text;
using System.Linq;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ViewModels.Popups;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Text;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ComponentModel;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ViewModels.Details
{
    internal class CompareViewModel : CatalogItemViewModel
    {
        #region Fields

        private readonly ITextProvider<string> _textProvider;
        private readonly ICommercialService _commercialService;
        private readonly ITechnicalCompareService _technicalCompareService;
        /// <summary>
        /// Items currently marked for comparison, in the order they were added; a repeated add is
        /// ignored, so no item appears twice.
        /// </summary>
        private readonly ObservableCollection<CatalogItemViewModel> _compareItems;

        #endregion


        #region Constructors

        /// <summary>
        /// The base receives a null catalog item, because this view model stands for the compare
        /// bar rather than a single catalog entry.
        /// </summary>
        public CompareViewModel(CatalogMetaInfos metaInfos,
            IDialogService dialogService,
            IPopupService popupService,
            IProductService productService,
            ITextAppComponent textAppComponent,
            ILocaleAppComponent localeAppComponent,
            IAppSettings appSettings,
            ITextProvider<string> textProvider,
            ICommercialService commercialService,
            ITechnicalCompareService technicalCompareService,
            IMessenger messenger,
            ISolutionGraph solutionGraph,
            IStateMachineClientBusiness stateMachineClientBusiness,
            IAccessoryTypeService accessoryTypeService,
            IStatisticsService statisticsService,
            IUserSelectionService userSelectionService,
            IChangeTrackingService changeTrackingService,
            IInfoWaitingPopUpService waitingPopUpService,
            IDeviceFactoryService deviceFactoryService)
            : base(catalogItem: null,
                metaInfos,
                dialogService,
                popupService,
                productService,
                textAppComponent,
                localeAppComponent,
                appSettings,
                textProvider,
                messenger,
                solutionGraph,
                stateMachineClientBusiness,
                commercialService,
                technicalCompareService,
                accessoryTypeService,
                statisticsService,
                userSelectionService,
                changeTrackingService, 
                waitingPopUpService, 
                deviceFactoryService)
        {
            _textProvider = textProvider;
            _commercialService = commercialService;
            _technicalCompareService = technicalCompareService;
            _compareItems = new ObservableCollection<CatalogItemViewModel>();

            // The subscription lasts for the whole lifetime of the object; Dispose must run to
            // remove this handler from the messenger.
            Messenger.Subscribe<CompareItemMessage>(UpdateCompareItems);

            IsDirectSelectable = false;
        }

        #endregion


        #region Properties

        public DelegateCommand OpenCompareCommand { get; private set; }

        public bool ShowCompareBar
        {
            get
            {
                // True only from two items upward: with one marked item the bar is hidden and
                // OpenCompareCommand is disabled, and with two the bar shows.
                return _compareItems.Count > 1;
            }
            set
            {
                // Setting false clears IsCompareItem on every collected item but does not touch
                // the list itself. ToList iterates a snapshot, so the loop still completes if the
                // collection changes while flags are cleared. Setting true changes no state and
                // only raises the notification.
                if (value == false)
                {
                    _compareItems.ToList().ForEach(item => item.IsCompareItem = false);
                }

                RaisePropertyChanged(nameof(ShowCompareBar));
            }
        }

        #endregion


        #region Methods

        private void Add(CatalogItemViewModel catalogItem)
        {
            if (catalogItem == null) throw new ArgumentNullException(nameof(catalogItem));

            // Marking the same item twice leaves a single entry.
            if (_compareItems.Contains(catalogItem))
            {
                return;
            }

            _compareItems.Add(catalogItem);
        }

        public override void Dispose()
        {
            Messenger.Unsubscribe<CompareItemMessage>(UpdateCompareItems);

            _compareItems.Clear();

            base.Dispose();
        }

        private void OnOpenCompareCommandExecute()
        {
            // Only the underlying catalog items are handed to the popup, as a list copied at this
            // moment.
            var compareItems = _compareItems.Select(item => item.CatalogItem).ToList();
            // The wrapper view model is disposed when the popup closes, whatever the result.
            using (var compareWrapperViewModel = new CompareWrapperViewModel(compareItems, DialogService, PopupService, _textProvider, _commercialService, _technicalCompareService))
            {
                var popupResult = PopupService?.ShowModal<CompareView>(compareWrapperViewModel);

                // A null PopupService gives a null result and ends here, as does any close state
                // other than Confirmed.
                if (popupResult?.ResultState != PopupCloseStates.Confirmed)
                {
                    return;
                }

                // A confirmed result that is not a CatalogItem is ignored.
                var catalogItem = popupResult.ResultInfos as CatalogItem;

                if (null == catalogItem)
                {
                    return;
                }

                // The chosen item is published with this view model as sender and MetaInfos as
                // token.
                Messenger.Publish(new SelectCatalogItemsMessage(this, MetaInfos, catalogItem));
            }
        }

        internal override void RefreshCommands()
        {
            base.RefreshCommands();

            // Re-evaluates CanExecute, that is ShowCompareBar; the ?. skips this while no command
            // is registered.
            OpenCompareCommand?.RaiseCanExecuteChanged();
        }

        internal override void RegistCommands()
        {
            base.RegistCommands();

            // Can-execute is bound to ShowCompareBar, so the command's enabled state follows the
            // item count.
            OpenCompareCommand = new DelegateCommand(OnOpenCompareCommandExecute, () => ShowCompareBar);
        }

        private void Remove(CatalogItemViewModel catalogItem)
        {
            if (catalogItem == null) throw new ArgumentNullException(nameof(catalogItem));

            // Removing an item that was never added is a no-op.
            if (!_compareItems.Contains(catalogItem))
            {
                return;
            }

            _compareItems.Remove(catalogItem);
        }

        internal override void UnregistCommands()
        {
            base.UnregistCommands();

            // After this, RefreshCommands skips the command until RegistCommands creates a new
            // one.
            OpenCompareCommand = null;
        }

        private void UpdateCompareItems(CompareItemMessage message)
        {
            // A null message throws before the try block, so the logging handler below does not
            // catch it.
            if (message == null) throw new ArgumentNullException(nameof(message));

            // Messages for another catalog, identified by a different MetaInfos token, are
            // ignored.
            if (message.Token != MetaInfos)
            {
                return;
            }

            if (message.CatalogItem == null)
            {
                return;
            }

            try
            {
                // The item's current IsCompareItem flag decides the direction: true adds it and
                // false removes it. For example, with A and B collected, a message for B with the
                // flag false leaves only A, and the bar hides.
                if (message.CatalogItem.IsCompareItem)
                {
                    Add(message.CatalogItem);
                }
                else
                {
                    Remove(message.CatalogItem);
                }

                // Both notifications follow every change so that bar visibility and command state
                // match the new count.
                RaisePropertyChanged(nameof(ShowCompareBar));
                RefreshCommands();
            }
            catch (Exception ex)
            {
                // Failures are logged and not rethrown to the publisher.
                Cyravex.Logging.GLog.Error(this, new CatalogPresenterException("Could not update compare. Look at inner excception.", ex));
            }
        }

        #endregion
    }
}
