/*
 * Catalog command that opens the shared pseudo-article popup for the STEP7V18_Combo device id; all
 * behaviour lives in BasePseudoArticleCommand, which uses this id as the command Id.
 */
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.SoftwareV18Dialog.Commands;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.PseudoArticle.Commands;

public class STEP7V18ComboCommand : BasePseudoArticleCommand
{
    private const string DeviceId = "STEP7V18_Combo";

    public STEP7V18ComboCommand(IPopupService popupService, IProductService productService, ICommercialService commercialService, ILocaleAppComponent localAppComponent)
        : base(popupService, productService, commercialService, localAppComponent, DeviceId)
    {
    }
}
