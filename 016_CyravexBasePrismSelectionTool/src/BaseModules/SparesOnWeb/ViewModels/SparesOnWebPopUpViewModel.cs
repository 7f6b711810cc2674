/*
 * View model for the spares popup. It copies the catalog item's text and graphic at construction
 * and loads a localized description for the SparesOnWeb key from the product service. It also
 * exposes a command that opens a URL looked up by text id SparesOnWebUrl. Fixed flags tell the
 * view to show the image and description, with no accessories and no topic.
 */
using System.Globalization;
using Cyravex.Base.Services;
using Cyravex.Base.Text;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Text;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.SparesOnWeb.ViewModels;

public class SparesOnWebPopUpViewModel : BasePopupViewModel
{
    private const string SparesOnWeb = "SparesOnWeb";
    private const string SparesOnWebUrl = "SparesOnWebUrl";
    
    private readonly ICommercialService _commercialService;
    private readonly ITextAppComponent _textAppComponent;
    private string _text;
    private CatalogItemImage _graphic;
    private string _description;

    public SparesOnWebPopUpViewModel(ICatalogItem catalogItem, IProductService productService, ICommercialService commercialService,
        ITextAppComponent textAppComponent)
    {
        _commercialService = commercialService;
        _textAppComponent = textAppComponent;
        Text = catalogItem.Text;
        Graphic = catalogItem.Graphic;
        Description = productService.GetDescription(SparesOnWeb, CultureInfo.CurrentCulture);
        SearchSpares = new DelegateCommand(OnSearchSpares);
    }

    public DelegateCommand SearchSpares { get; }

    private void OnSearchSpares()
    {
        // The URL text and culture are read when the command runs, not when the popup is
        // constructed.
        _commercialService.OpenAdditionalInfoUrl(_textAppComponent.GetText(SparesOnWebUrl), CultureInfo.CurrentCulture);
    }

    public bool ShowImage => true;

    public bool ShowDescription => true;

    public string Accessories => "";

    public bool HasTopic => false;

    public string Text
    {
        get => _text;
        set
        {
            // The change notification is raised on every set, even when the value is unchanged.
            _text = value;
            RaisePropertyChanged(nameof(Text));
        }
    }

    public string Description
    {
        get => _description;
        set
        {
            _description = value;
            RaisePropertyChanged(nameof(Description));
        }
    }

    public CatalogItemImage Graphic
    {
        get => _graphic;
        set
        {
            _graphic = value;
            RaisePropertyChanged(nameof(Graphic));
        }
    }
}
