/*
 * Hosts a compare presenter in a popup and closes the popup with success, passing the chosen
 * catalog item, when the presenter raises UseCompareItem. A ready presenter can be passed in.
 * Otherwise the items and services are kept and the presenter is built on the first read of
 * ComparePresenter through ComparePresenterFactory. Mixed device types are allowed only when all
 * items sit under panel parents that differ. Dispose detaches the handler, disposes the presenter
 * and drops the items.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.ValueObjects;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Text;
using Cyravex.Windows.Prism.Popup;
using Cyravex.Base.Windows.Prism.Dialogs;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ViewModels.Popups
{
    public class CompareWrapperViewModel : BasePopupViewModel
    {
        private readonly IDialogService _dialogService;
        private readonly IPopupService _popupService;
        private readonly ITextProvider<string> _textProvider;
        private readonly ICommercialService _commercialService;
        private readonly ITechnicalCompareService _technicalCompareService;
        private IEnumerable<ICatalogItem> _compareItems;
        private IComparePresenter _comparePresenter;

        public CompareWrapperViewModel(IEnumerable<ICatalogItem> compareItems, IDialogService dialogService, IPopupService popupService, ITextProvider<string> textProvider, ICommercialService commercialService, ITechnicalCompareService technicalCompareService)
        {
            _dialogService = dialogService;
            _compareItems = compareItems;
            _popupService = popupService;
            _textProvider = textProvider;
            _commercialService = commercialService;
            _technicalCompareService = technicalCompareService;
        }

        /// <summary>
        /// With this constructor the items and services stay null, and the getter returns the given
        /// presenter as it is. UseCompareItem is not subscribed on it, so only a presenter built by
        /// the getter closes this popup when an item is used.
        /// </summary>
        public CompareWrapperViewModel(IComparePresenter comparePresenter)
        {
            _comparePresenter = comparePresenter;
        }

        public IComparePresenter ComparePresenter
        {
            get
            {
                // The built presenter is cached, so the factory runs and the handler is attached
                // at most once per instance.
                if (_comparePresenter != null) return _comparePresenter;

                var allowDifferentDeviceTypes = CheckIfDifferentProductGroupsMayBeCompared();

                var compareMetaInfos = new CompareMetaInfos(_compareItems.Select(c => c.Item).ToList(), allowDifferentDeviceTypes);

                _comparePresenter = ComparePresenterFactory.GetComparePresenter(compareMetaInfos, _dialogService, _popupService, _textProvider, _commercialService, _technicalCompareService);
                _comparePresenter.UseCompareItem += OnUseCompareItem;
                return _comparePresenter;
            }
        }

        /// <summary>
        /// Returns true only when every item's parent id is a panel device type and at least two
        /// different ids occur. For example, parents P1, P1 give false; P1, P2 give true; and P1
        /// with a non-panel parent gives false. A null item or parent contributes a null id, and an
        /// empty item list gives false because the distinct count is zero.
        /// </summary>
        private bool CheckIfDifferentProductGroupsMayBeCompared()
        {
            var allPanelTypes = DeviceTypes.Panel.All.ToArray();
            var types = _compareItems.Select(it => it?.ParentCatalogItem?.Id).ToArray();
            if (!types.All(it => allPanelTypes.Contains(it))) return false;

            return types.Distinct().Count() > 1;
        }

        /// <summary>
        /// The handler is removed before the presenter is disposed, and both fields are cleared, so
        /// the popup holds neither the presenter nor the items afterwards.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            if (_comparePresenter != null)
            {
                _comparePresenter.UseCompareItem -= OnUseCompareItem;
                _comparePresenter.Dispose();
            }

            _comparePresenter = null;
            _compareItems = null;
        }

        private void OnUseCompareItem(Business.SelectionTool.Model.CatalogItem catalogItem)
        {
            // A null item throws instead of closing the popup with a null result.
            ArgumentNullException.ThrowIfNull(catalogItem);
            ClosePopup(PopupCloseStates.Success, catalogItem);
        }

    }
}
