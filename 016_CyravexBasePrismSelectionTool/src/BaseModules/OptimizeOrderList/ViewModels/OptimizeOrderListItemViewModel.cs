/*
 * Wraps one OptimizationItem for display and reads and writes the item's fields directly. Edits
 * made in the list therefore change the same item the parent view model later passes to the
 * ten-pack helper. Change notifications are raised for the checked state and both Mlfb values. The
 * article text comes from the product service in the current culture, looked up again on every
 * read.
 */
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.BaseModules.OptimizeOrderList.Models;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Windows.Prism;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.OptimizeOrderList.ViewModels;

internal class OptimizeOrderListItemViewModel : ViewModelBase
{
    private readonly ILocaleAppComponent _localeAppComponent;
    private readonly IProductService _productService;

    public OptimizeOrderListItemViewModel(OptimizationItem optimizationItem, ILocaleAppComponent localeAppComponent, IProductService productService)
    {
        OptimizationItem = optimizationItem;
        _localeAppComponent = localeAppComponent;
        _productService = productService;
    }

    public bool IsChecked
    {
        get => OptimizationItem.ShouldOptimize;
        set
        {
            // Returning early on an unchanged value means re-binding the same state raises no
            // change notification.
            if (OptimizationItem.ShouldOptimize.Equals(value))
            {
                return;
            }

            OptimizationItem.ShouldOptimize = value;
            RaisePropertyChanged(nameof(IsChecked));
        }
    }


    public OptimizationItem OptimizationItem { get; set; }

    public string OptimizationMlfb
    {
        get => OptimizationItem.OptimizationMlfb;
        set
        {
            OptimizationItem.OptimizationMlfb = value;
            RaisePropertyChanged(nameof(OptimizationMlfb));
        }
    }

    public string OptimizationText => _productService.GetArticleText(OriginalMlfb, _localeAppComponent.CurrentCulture);

    /// <summary>
    /// Every item reports the ten-pack type, the only optimization source the parent view model
    /// queries.
    /// </summary>
    public OptimizationTypes OptimizationType => OptimizationTypes.TenPack;

    public string OriginalMlfb
    {
        get => OptimizationItem?.OriginalMlfb;
        set
        {
            OptimizationItem.OriginalMlfb = value;
            RaisePropertyChanged(nameof(OriginalMlfb));
        }
    }
}
