/*
 * Turns a catalog folder into a view model that exposes its single compare child, its single
 * filter child and a smart-filter command child, all taken from the inherited Children collection.
 * Compare and Filter search Children on first read and cache the hit, and any change to Children
 * clears both caches and raises change notifications so bindings read them again. More than one
 * compare or filter child counts as an error: it is logged and the property yields null.
 * SmartFilter caches its command separately and hides it for the item whose id is "Panel". Dispose
 * detaches the Children handler after the base cleanup.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Services;
using Cyravex.Base.Text;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ComponentModel;
using Cyravex.DesignPatterns;
using Cyravex.Logging;
using Cyravex.Messaging;
using Cyravex.Text;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ViewModels.Details
{
    /// <summary>
    /// Base class of the Inox, Siplus and StarterKits view models, which add only a selectability
    /// flag on top of this child lookup.
    /// </summary>
    internal class FolderViewModel : CatalogItemViewModel
    {
        /// <summary>
        /// Cached compare child; null means not searched yet, none found, or cleared by a Children
        /// change.
        /// </summary>
        private CompareViewModel _compare;
        /// <summary>
        /// Cached filter child, kept under the same rules as the compare cache.
        /// </summary>
        private FilterViewModel _filter;
        /// <summary>
        /// Cached smart-filter command; unlike the other two caches, no Children change resets it.
        /// </summary>
        private CommandViewModel _smartFilter;
        #region Constructors
        public FolderViewModel(
            ICatalogItem catalogItem, CatalogMetaInfos metaInfos,
            IDialogService dialogService, IPopupService popupService, IProductService productService, ITextAppComponent textAppComponent,
            ILocaleAppComponent localeAppComponent, IAppSettings appSettings,
            ITextProvider<string> textProvider, IMessenger messenger, ISolutionGraph solutionGraph,
            IStateMachineClientBusiness stateMachineClientBusiness, ICommercialService commercialService,
            ITechnicalCompareService technicalCompareService, IAccessoryTypeService accessoryTypeService,
            IStatisticsService statisticsService,
            IUserSelectionService userSelectionService,
            IChangeTrackingService changeTrackingService,
            IInfoWaitingPopUpService waitingPopUpService,
            IDeviceFactoryService deviceFactoryService)
            : base(catalogItem, metaInfos,
                   dialogService, popupService, productService, textAppComponent, localeAppComponent, appSettings,
                   textProvider, messenger, solutionGraph, stateMachineClientBusiness, commercialService,
                   technicalCompareService, accessoryTypeService, statisticsService,
                   userSelectionService, changeTrackingService, waitingPopUpService, deviceFactoryService)
        {
            // Subscribed after the base constructor has run, so any children the base adds during
            // construction raise no event here and are picked up by the first property read
            // instead.
            Children.CollectionChanged += OnChildrenCollectionChanged;
        }
        #endregion

        #region Properties
        public CompareViewModel Compare
        {
            get
            {
                // When no compare child exists the cache stays null, so every read scans Children
                // again until one appears.
                if (_compare != null) return _compare;
                try
                {
                    var compareList = Children.OfType<CompareViewModel>().ToList();
                    // The exception only carries the case to the catch below; callers never see
                    // it, they get null and a log entry.
                    if (compareList.Count > 1) throw new NotImplementedException("It is defined more than one compare in the data.");
                    // No match gives null; exactly one gives that child, which stays cached until
                    // Children changes.
                    _compare = compareList.FirstOrDefault();
                    return _compare;
                }
                catch (Exception e)
                {
                    // Logs the failure, including the more-than-one case, wrapped with the
                    // original exception as its inner exception.
                    GLog.Error(this, new CatalogPresenterException("Read filter compare. Look at inner exception.", e));
                    return null;
                }
            }
        }
        public FilterViewModel Filter
        {
            get
            {
                if (_filter != null) return _filter;
                try
                {
                    var filterList = Children.OfType<FilterViewModel>().ToList();
                    // Same rule as Compare: two or more filter children end in a logged error and
                    // a null result.
                    if (filterList.Count > 1) throw new NotImplementedException("It is defined more than one filter in the data.");
                    _filter = filterList.FirstOrDefault();
                    return _filter;
                }
                catch (Exception e)
                {
                    GLog.Error(this, new CatalogPresenterException("Read filter failed. Look at inner exception.", e));
                    return null;
                }
            }
        }
        public CommandViewModel SmartFilter
        {
            get
            {
                // The command is matched by the catalog item id "OpenSmartFilterCommand"; a miss
                // leaves the field null and the search runs again on the next read.
                if (_smartFilter == null)
                    _smartFilter = Children.OfType<CommandViewModel>().FirstOrDefault(cvm => cvm.CatalogItem.Id == "OpenSmartFilterCommand");

                // The lookup above still runs for a "Panel" item, but the property always hands it
                // null.
                if (CatalogItem.Id == "Panel")
                    return null;

                return _smartFilter;
            }
        }

        #endregion

        #region Eventhandling

        /// <summary>
        /// Any add, remove, replace or reset of Children drops both caches, so the next read of
        /// Filter or Compare searches again.
        /// </summary>
        private void OnChildrenCollectionChanged(object sender, NotifyCollectionChangedEventArgs args)
        {
            _filter = null;
            _compare = null;
            // The names must match the property names exactly, or bindings on Filter and Compare
            // never refresh.
            RaisePropertyChanged("Filter");
            RaisePropertyChanged("Compare");
        }

        #endregion

        #region IDisposable

        public override void Dispose()
        {
            // Base cleanup runs first; the handler is detached afterwards and the caches cleared
            // so no child is held through this object.
            base.Dispose();
            Children.CollectionChanged -= OnChildrenCollectionChanged;
            _filter = null;
            _compare = null;
        }
        #endregion
    }
}
