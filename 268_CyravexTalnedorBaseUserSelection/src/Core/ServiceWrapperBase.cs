/*
 * Groups the services shared by the calculators and offers two text lookups: a device type's short
 * text in the current culture, taken from the product service, and a program text looked up by id.
 * Every property is settable and none is checked, so each service used must be assigned before
 * these methods are called.
 */
using Cyravex.Base.Locale;
using Cyravex.Base.Services;
using Cyravex.Base.Text;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Talnedor.Base.UserSelection.Engine.Core;

public class ServiceWrapperBase
{
    public IConfigurationWizardService ConfigurationWizardService { get; set; }

    public IDeviceFactoryService DeviceFactoryService { get; set; }

    public ISolutionGraph GlobalSolutionGraph { get; set; }

    public ILocaleAppComponent LocaleAppComponent { get; set; }

    public IPopupService PopupService { get; set; }

    public IProductService ProductService { get; set; }

    public ITextAppComponent TextAppComponent { get; set; }

    public string GetDeviceTypeText(string deviceType)
    {
        return ProductService.GetTextShort(deviceType, LocaleAppComponent.CurrentCulture);
    }

    public string GetProgramText(string textId)
    {
        return TextAppComponent.GetText(textId);
    }
}
