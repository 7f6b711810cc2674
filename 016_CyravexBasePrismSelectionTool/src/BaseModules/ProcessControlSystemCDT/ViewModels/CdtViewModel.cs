/*
 * Popup view model that shows a catalog item's text and graphic, plus the product description for
 * "CDT" in the current culture. Text, Description and Graphic are set in the constructor and raise
 * change notifications when set. The display flags are fixed values. StartConfigurator opens,
 * through the commercial service, the address read from a text id.
 */
using System.Globalization;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;
using Cyravex.Base.Text;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ProcessControlSystemCDT.ViewModels;

public class CdtViewModel : BasePopupViewModel
{
    private const string CdtProduct = "CDT";
    /// <summary>
    /// A text id: the address itself comes from GetText when the command runs.
    /// </summary>
    private const string LiveUrl = "CDTConfiguratorLiveUrl";

    private readonly ICommercialService _commercialService;
    private readonly ITextAppComponent _textAppComponent;

    private string _text;

    private CatalogItemImage _graphic;

    private string _description;

    public CdtViewModel(ICatalogItem catalogItem, IProductService productService, ICommercialService commercialService, ITextAppComponent textAppComponent)
    {
        _commercialService = commercialService;
        _textAppComponent = textAppComponent;
        Text = catalogItem.Text;
        Graphic = catalogItem.Graphic;
        // Fetched once, for the culture active at construction.
        Description = productService.GetDescription(CdtProduct, CultureInfo.CurrentCulture);

        StartConfigurator = new DelegateCommand(OnStartConfigurator);
    }

    public DelegateCommand StartConfigurator { get; }

    private void OnStartConfigurator()
    {
        // The address text is resolved on every click, and the culture passed along is whichever
        // is current at that moment.
        _commercialService.OpenAdditionalInfoUrl(_textAppComponent.GetText(LiveUrl), CultureInfo.CurrentCulture);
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
