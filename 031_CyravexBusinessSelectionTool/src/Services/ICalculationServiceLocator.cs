/*
 * Locates calculation services: details and calculation services by device type, given as
 * DeviceType or string, plus a 24 V DC service, all with a product service;
 * GetBatteryCalculationServiceForUps takes no arguments, the Buf variant a maximum module count.
 */
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Business.SelectionTool.Services
{
    public interface ICalculationServiceLocator
    {
        ICalculationDetailsService GetCalculationDetailsService(DeviceType deviceType, IProductService productService);

        ICalculationService GetCalculationService(DeviceType deviceType, IProductService productService);

        ICalculationService GetCalculationService(string deviceType, IProductService productService);

        IDc24VoltCalculationService GetDc24VoltCalculationService(IProductService productService);

        IBatteryCalculationService GetBatteryCalculationServiceForUps();

        IBatteryCalculationService GetBatteryCalculationServiceForBuf(int maxAmountOfModules);
    }
}
