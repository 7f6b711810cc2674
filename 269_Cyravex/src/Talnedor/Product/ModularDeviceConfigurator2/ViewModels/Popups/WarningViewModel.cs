/*
 * Shows a warning popup about a deprecated device type. OK and Close both close the popup through
 * one helper. When the user ticked NotShowAgain, the device type id is first added to the
 * session's hidden device types, and the popup then closes with the chosen state and no result.
 */
using Cyravex.Base.Locale;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Text;
using Cyravex.Windows.Prism.Popup;
using Cyravex.Windows.Prism.Popup.Controls;
using IProductService = Cyravex.Business.SelectionTool.Services.IProductService;

namespace Cyravex.Talnedor.Product.ModularDeviceConfigurator2.ViewModels.Popups;

public class WarningViewModel : BasePopupViewModel
{
    private const string DeviceTypeDeprecatedHeaderTextId = "DeviceTypeDeprecated.Header";
    private readonly string _deviceTypeId;
    private readonly ITextProvider<string> _textProvider;
    private readonly ISessionDeprecatedDeviceTypeVisualizationService _deprecatedDeviceTypeVisualizationService;
    private readonly IProductService _productService;
    private readonly ILocaleAppComponent _localeAppComponent;

    public WarningViewModel(
        string deviceTypeId,
        ITextProvider<string> textProvider,
        ISessionDeprecatedDeviceTypeVisualizationService deprecatedDeviceTypeVisualizationService,
        IProductService productService,
        ILocaleAppComponent localeAppComponent)
    {
        _deviceTypeId = deviceTypeId;
        _textProvider = textProvider;
        _deprecatedDeviceTypeVisualizationService = deprecatedDeviceTypeVisualizationService;
        _productService = productService;
        _localeAppComponent = localeAppComponent;
    }
    
    public PopupIcon Icon => PopupIcon.Warning;

    public bool NotShowAgain { get; set; }

    /// <summary>
    /// Computed on each read: the localized header text serves as a format string, and the device
    /// type's short text in the current culture is its argument.
    /// </summary>
    public string Header => string.Format(_textProvider.GetText(DeviceTypeDeprecatedHeaderTextId), _productService.GetTextShort(_deviceTypeId, _localeAppComponent.CurrentCulture));

    protected override void OnOkCommandExecute()
    {
        ClosePopup(PopupCloseStates.OK);
    }

    protected override void OnCloseCommandExecute()
    {
        ClosePopup(PopupCloseStates.Close);
    }

    private void ClosePopup(PopupCloseStates state)
    {
        if (NotShowAgain)
        {
            // The id is added on both OK and Close, as long as NotShowAgain is set.
            _deprecatedDeviceTypeVisualizationService.HiddenDeviceTypes.Add(_deviceTypeId);
        }
        ClosePopup(state, null);
    }
}
