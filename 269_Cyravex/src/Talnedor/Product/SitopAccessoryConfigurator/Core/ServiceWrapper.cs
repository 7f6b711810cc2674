/*
 * Carries the current device and the popup, product and text services handed to the configurator's
 * actions. GroupService and Dc24VCalculationService are settable and nullable, so they may be
 * absent until assigned.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Base.Text;
using Cyravex.Windows.Prism.Popup;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;

namespace Cyravex.Talnedor.Product.SitopAccessoryConfigurator.Core;

public class ServiceWrapper : ServiceWrapperBase
{
    public ServiceWrapper(Device device, IPopupService popupService, IProductService productService, ITextAppComponent textAppComponent)
    {
        TextAppComponent = textAppComponent;
        CurrentDevice = device;
        PopupService = popupService;
        ProductService = productService;
    }

    public Device CurrentDevice { get; }

    public IGroupService? GroupService { get; set; }
    public IDc24VoltCalculationService? Dc24VCalculationService { get; set; }
}
