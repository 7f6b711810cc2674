/*
 * Static checks on a product's supply voltage, plus a switch test on device types. Each voltage
 * check reads the "Voltage" and "VoltageType" properties for the article's Mlfb from the product
 * service. The type must match, with "AC/DC" accepted for both AC and DC, while the voltage is
 * compared differently per check: a value-with-unit equality for 24 V DC, a near-exact double for
 * 220 V AC, and a 230 ± 10 band for 220–240 V AC.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.SelectionTool.Business.Calculation.IndustrialCommunication;

public static class SwitchHelper
{
    /// <summary>
    ///     Validiert, ob für einen Artikel eine Versorgung von 24V DC vorhanden ist
    /// </summary>
    public static bool HasVoltageDc24Volt(IProductService productService, Article article)
    {
        return HasVoltageDc24Volt(productService, article.Mlfb);
    }

    public static bool HasVoltageDc24Volt(IProductService productService, string mlfb)
    {
        var voltage = productService.GetPropertyValueById(mlfb, "Voltage");
        var voltageType = productService.GetPropertyValueById(mlfb, "VoltageType")
            .AsString();

        // The voltage is compared against a value carrying the volt unit rather than a plain
        // double.
        return (voltageType == "DC" || voltageType == "AC/DC")
               && voltage == Shared.Units.ValueWithUnit.Create(24, Shared.Units.Unit.Volt);
    }

    public static bool HasVoltageAc220Volt(IProductService productService, Article article)
    {
        var voltage = productService.GetPropertyValueById(article.Mlfb, "Voltage")
            .AsDouble();
        var voltageType = productService.GetPropertyValueById(article.Mlfb, "VoltageType")
            .AsString();

        return (voltageType == "AC" || voltageType == "AC/DC")
               && Math.Abs(voltage - 220) < double.Epsilon;
    }
    
    public static bool HasVoltageAc220To240Volt(IProductService productService, Article article)
    {
        var voltage = productService.GetPropertyValueById(article.Mlfb, "Voltage")
            .AsDouble();
        var voltageType = productService.GetPropertyValueById(article.Mlfb, "VoltageType")
            .AsString();

        // The bounds are inclusive: 230 passes at a distance of 0, 240 passes at exactly 10, and
        // 241 fails at 11.
        return (voltageType == "AC" || voltageType == "AC/DC") && Math.Abs(voltage - 230) <= 10;
    }

    public static bool IsSwitch(IProductService productService, Device device)
    {
        // Membership is decided only by the device's DeviceTypeId appearing in the
        // industrial-communication switch list.
        return DeviceTypes.IndustrialCommunication.GetSwitches().Contains(device.DeviceTypeId);
    }
}
