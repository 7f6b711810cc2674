/*
 * Popup view model that compares several catalog items and closes itself with the item the user
 * picks. The presenter is built on the first read of ComparePresenter and then cached. It is built
 * from the items' Item values plus a flag that allows cross-group comparison. Its UseCompareItem
 * event closes the popup with OkWithValue and the chosen item. Dispose unhooks that handler,
 * disposes the presenter and clears the item list, so ComparePresenter must not be read
 * afterwards.
 */
using System;using System.Collections.Generic;using System.Linq;using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern;using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.ValueObjects;using Cyravex.Base.Windows.Prism.Dialogs;using Cyravex.Business.SelectionTool.Model;using Cyravex.Business.SelectionTool.Services;using Cyravex.Text;using Cyravex.Windows.Prism.Popup;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.ViewModels;

namespace Cyravex.Talnedor.Product.CpuAssistant.Base.ViewModels.Popups
{
  public class CompareViewModel : BasePopupViewModel
  {
    private IEnumerable<ICatalogItem> _compareItems;
    private readonly IDialogService _dialogService;
    private readonly IPopupService _popupService;
    private readonly ITextProvider<string> _textProvider;
    private readonly ICommercialService _commercialService;
    private readonly ITechnicalCompareService _technicalCompareService;
    private IComparePresenter _comparePresenter;

    public CompareViewModel(IEnumerable<ICatalogItem> compareItems, IDialogService dialogService, IPopupService popupService, ITextProvider<string> textProvider, ICommercialService commercialService, ITechnicalCompareService technicalCompareService)
    {
      _compareItems = compareItems;
      _dialogService = dialogService;
      _popupService = popupService;
      _textProvider = textProvider;
      _commercialService = commercialService;
      _technicalCompareService = technicalCompareService;
    }

    public IComparePresenter ComparePresenter
    {
      get
      {
        // Cached so that repeated binding reads reuse the same presenter and subscribe to the
        // event only once.
        if (_comparePresenter != null)
          return _comparePresenter;

        // The compare items are enumerated here and again inside
        // CheckIfDifferentProductGroupsMayBeCompared.
        var compareMetaInfo = new CompareMetaInfos(_compareItems.Select(c => c.Item).ToList(), CheckIfDifferentProductGroupsMayBeCompared());
        _comparePresenter = ComparePresenterFactory.GetComparePresenter(compareMetaInfo, _dialogService, _popupService, _textProvider, _commercialService, _technicalCompareService);

        _comparePresenter.UseCompareItem += OnUseCompareItem;

        return _comparePresenter;
      }
    }
    
    // ################################################
    // #################### Methods ###################
    // ################################################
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

    // ################################################
    // #################### Events ####################
    // ################################################
    private void OnUseCompareItem(CatalogItem catalogItem)
    {
      // A null item throws instead of closing the popup without a value.
      ArgumentNullException.ThrowIfNull(catalogItem);
      ClosePopup(PopupCloseStates.OkWithValue, catalogItem);
    }

    /// <summary>
    /// Returns true only when every item's parent id is a panel device type and the items span at
    /// least two distinct parents. Example: two items under two different panel groups give true.
    /// Two under the same panel group give false, as does a set in which any parent is not a panel
    /// type.
    /// </summary>
    private bool CheckIfDifferentProductGroupsMayBeCompared()
    {
      var allPanelTypes = DeviceTypes.Panel.All.ToArray();
      // Null items or missing parents yield a null id, which fails the panel check unless the
      // panel list contains null.
      var productGroups = _compareItems.Select(it => it?.ParentCatalogItem?.Id)
                                       .ToArray();

      bool IsAllPanelType() => productGroups.All(it => allPanelTypes.Contains(it));
      var productGroupItemCount = productGroups.Distinct().Count();

      return IsAllPanelType() && productGroupItemCount > 1;
    }
  }
}
