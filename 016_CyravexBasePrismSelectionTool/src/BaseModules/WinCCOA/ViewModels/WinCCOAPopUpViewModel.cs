/*
 * Backs the WinCCOA popup. The constructor fills Text and Graphic from the catalog item and
 * Description from the product service, and two commands open fixed information pages through the
 * commercial service in the current culture. The remaining display properties are constants.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;
using System.ComponentModel;
using System.Globalization;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.WinCCOA.ViewModels;

public class WinCCOAPopUpViewModel : BasePopupViewModel
{
    private readonly ICommercialService _commercialService;
    private string _text;
    private CatalogItemImage _graphic;
    private string _description;

    public DelegateCommand StartConfig { get; }
    public DelegateCommand OpenMarketing { get; }

    public WinCCOAPopUpViewModel(ICatalogItem catalogItem, IProductService productService, ICommercialService commercialService)
    {
        _commercialService = commercialService;
        Text = catalogItem.Text;
        Graphic = catalogItem.Graphic;
        // The lookup key matches the command's Id. The culture is read once here, so a later
        // culture change does not refresh Description.
        Description = productService.GetDescription("WinCCOAV317", CultureInfo.CurrentCulture);

        StartConfig = new DelegateCommand(OnStartConfig);
        OpenMarketing = new DelegateCommand(OnOpenMarketing);
    }

    private void OnStartConfig()
    {
        _commercialService.OpenAdditionalInfoUrl("https://www.vendor.example/winccoa-configurator", CultureInfo.CurrentCulture);
    }

    private void OnOpenMarketing()
    {
        _commercialService.OpenAdditionalInfoUrl("https://www.oa-product.example/", CultureInfo.CurrentCulture);
    }

    /// <summary>
    /// These are constant values: the image and description are always shown, there are no
    /// accessories and there is no topic.
    /// </summary>
    public bool ShowImage => true;
    public bool ShowDescription => true;

    public string Accessories => "";
    public bool HasTopic => false;
        
    public string Text
    {
        get => _text;
        // Change notification is raised on every assignment, even when the new value equals the
        // old one.
        set { _text = value; RaisePropertyChanged(nameof(Text)); }
    }

    public string Description
    {
        get => _description;
        set { _description = value; RaisePropertyChanged(nameof(Description)); }
    }
        
    public CatalogItemImage Graphic
    {
        get => _graphic;
        set { _graphic = value; RaisePropertyChanged(nameof(Graphic)); }
    }
}
