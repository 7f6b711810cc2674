/*
 * Holds the data shown by a V18 pop-up for one catalog item. The item supplies the text and
 * graphic, and the product service, queried by the given id, supplies the description and the
 * "SiosLink" URL. The command opens that stored URL through the commercial service.
 */
using System.Globalization;
using Cyravex.Base.Locale;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Text;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.SoftwareV18.ViewModels;

/// <summary>
/// Base class for specific PopUpViewModels in V18
/// </summary>
public class BasePseudoPopUpViewModel : BasePopupViewModel
{
    private readonly ICommercialService _commercialService;
    private readonly string _url;

    public BasePseudoPopUpViewModel(ICatalogItem catalogItem, IProductService productService, ICommercialService commercialService, ILocaleAppComponent localeAppComponent, string id)
    {
        _commercialService = commercialService;
        OpenSiemensIndustryMallOrderLink = new DelegateCommand(OnOpenSiemensIndustryMallOrderLink);

        Text = catalogItem.Text;
        Id = id;
        Description = productService.GetDescription(id, CultureInfo.CurrentCulture);
        // The URL is read once at construction with the locale component's culture, while the
        // description above uses the thread's current culture.
        _url = productService.GetPropertyValueById(id, "SiosLink").AsDisplayValue(localeAppComponent.CurrentCulture);
        Graphic = catalogItem.Graphic;
    }

    public string Text { get; }

    public string Id { get; }

    public string Description { get; }

    public CatalogItemImage Graphic { get; }

    public DelegateCommand OpenSiemensIndustryMallOrderLink { get; }

    /// <summary>
    /// Passes the URL captured at construction, so a changed property value is not picked up until
    /// a new instance is created.
    /// </summary>
    private void OnOpenSiemensIndustryMallOrderLink()
    {
        _commercialService.OpenAdditionalInfoUrl(_url, CultureInfo.CurrentCulture);
    }
}
