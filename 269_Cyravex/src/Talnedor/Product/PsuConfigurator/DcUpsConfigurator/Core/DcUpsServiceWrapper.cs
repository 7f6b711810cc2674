// DcUpsServiceWrapper: the services the DC UPS result and performance-characteristics view models share.
using Cyravex.Base.SelectionTool.Printing;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Business.Configuration;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Text;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.Core;

/// <summary>
/// Bundles seven services so the DC UPS view models take one argument instead of seven. It holds
/// the references as given and adds no behavior.
/// </summary>
internal class DcUpsServiceWrapper
{
    public DcUpsServiceWrapper(
        IPopupService popupService,
        IDialogService dialogService,
        IConfiguration configuration,
        IPrintManager printManager,
        IInfoWaitingPopUpService infoWaitingPopUpService,
        IProductService productService,
        ITextProvider<string> textProvider)
    {
        // Stored without null checks. A missing service shows up only when a consumer uses it.
        PopupService = popupService;
        DialogService = dialogService;
        Configuration = configuration;
        PrintManager = printManager;
        InfoWaitingPopUpService = infoWaitingPopUpService;
        ProductService = productService;
        TextProvider = textProvider;
    }

    public IPopupService PopupService { get; }

    public IDialogService DialogService { get; }

    public IConfiguration Configuration { get; }

    public IPrintManager PrintManager { get; }

    public IInfoWaitingPopUpService InfoWaitingPopUpService { get; }

    public IProductService ProductService { get; }

    public ITextProvider<string> TextProvider { get; }
}
