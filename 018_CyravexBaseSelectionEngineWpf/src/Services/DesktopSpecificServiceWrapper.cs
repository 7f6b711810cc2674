// IDesktopSpecificServiceWrapper, DesktopSpecificServiceWrapper: the desktop shell's popup and dialog services that
// the selection options' view models use (missing from the first commit; 269 creates it with these services).
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Helper;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Base.SelectionEngine.Wpf.Services;

public interface IDesktopSpecificServiceWrapper
{
    IPopupService PopupService { get; }

    IDialogService DialogService { get; }

    ITstServiceWrapper TstServiceWrapper { get; }

    /// <summary>Shows the information popup of a catalog item and its children.</summary>
    void ShowCatalogItemPopup(ICatalogItem catalogItem);
}

public class DesktopSpecificServiceWrapper : IDesktopSpecificServiceWrapper
{
    public DesktopSpecificServiceWrapper(IPopupService popupService, IDialogService dialogService, ITstServiceWrapper tstServiceWrapper)
    {
        PopupService = popupService;
        DialogService = dialogService;
        TstServiceWrapper = tstServiceWrapper;
    }

    public IPopupService PopupService { get; }

    public IDialogService DialogService { get; }

    public ITstServiceWrapper TstServiceWrapper { get; }

    public void ShowCatalogItemPopup(ICatalogItem catalogItem)
    {
        InformationHelper.ShowCatalogItemPopup(catalogItem, DialogService, PopupService);
    }
}
