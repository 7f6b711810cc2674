/*
 * Computes how many bytes of input and output address space a module takes, reading channel
 * counts, resolutions and limits from the product catalog by the module's Mlfb. Each digital or
 * analog count has a Module variant and a Details variant that takes an Article, and both run the
 * same arithmetic. Digital counts are turned into bits. Analog counts are multiplied by the
 * channel resolution. Both are then converted to bytes and rounded up. MaxInput and MaxOutput
 * return the catalog's own address space values for an Mlfb, unchanged.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Calculation.Controller;

public static class AddressSpaceHelperS71200
{
    /// <summary>
    /// Multiplies the catalog resolution per analog input by the input count. For example, a
    /// resolution of 16 bits with 4 inputs gives 64 bits, which converts to 8 bytes; Ceiling rounds
    /// any fractional byte up.
    /// </summary>
    public static ValueWithUnit AnalogInput(IProductService productService, Module module)
    {
        var analogInputs = GetIntProperty(productService, module, "AnalogInputCount");
        return (CalculationHelper.GetAnalogInputResolution(module.Mlfb, productService) * analogInputs).AsUnit(Unit.Byte)
            .Ceiling();
    }

    /// <summary>
    /// Same calculation as AnalogInput, but it accepts a plain Article instead of a Module.
    /// </summary>
    public static ValueWithUnit AnalogInputDetails(IProductService productService, Article module)
    {
        var analogInputs = GetIntProperty(productService, module, "AnalogInputCount");
        return (CalculationHelper.GetAnalogInputResolution(module.Mlfb, productService) * analogInputs).AsUnit(Unit.Byte)
            .Ceiling();
    }

    /// <summary>
    /// Output side of AnalogInput: output resolution times output count, in bytes, rounded up.
    /// </summary>
    public static ValueWithUnit AnalogOutput(IProductService productService, Module module)
    {
        var analogOutputs = GetIntProperty(productService, module, "AnalogOutputCount");
        return (CalculationHelper.GetAnalogOutputResolution(module.Mlfb, productService) * analogOutputs).AsUnit(Unit.Byte)
            .Ceiling();
    }

    public static ValueWithUnit AnalogOutputDetails(IProductService productService, Article module)
    {
        var analogOutputs = GetIntProperty(productService, module, "AnalogOutputCount");
        return (CalculationHelper.GetAnalogOutputResolution(module.Mlfb, productService) * analogOutputs).AsUnit(Unit.Byte)
            .Ceiling();
    }

    /// <summary>
    /// Reads the value from the article's own graph properties rather than from the catalog, and
    /// takes the integer directly as a byte count.
    /// </summary>
    public static ValueWithUnit CalculateAddressSpaceInputIoLinkMaster(Article article)
    {
        return ValueWithUnit.Create(
            GraphPropertiesHelper.GetIntegerProperty(article, "AddressSpaceIoLinkMasterInput"),
            Unit.Byte);
    }

    public static ValueWithUnit CalculateAddressSpaceOutputIoLinkMaster(Article article)
    {
        return ValueWithUnit.Create(
            GraphPropertiesHelper.GetIntegerProperty(article, "AddressSpaceIoLinkMasterOutput"),
            Unit.Byte);
    }

    /// <summary>
    /// A missing count yields a null value in bits instead of a number. Otherwise, for example, 12
    /// inputs become 12 bits, which is 1.5 bytes, rounded up to 2 bytes.
    /// </summary>
    public static ValueWithUnit DigitalInput(IProductService productService, Module module)
    {
        var digitalInputs = productService.GetArticlePropertyValue(module.Mlfb, "DigitalInputCount");
        return digitalInputs.IsNull
            ? ValueWithUnit.CreateNull(Unit.Bit)
            : (digitalInputs * ValueWithUnit.Create("1", Unit.Bit)).AsUnit(Unit.Byte).Ceiling();
    }

    public static ValueWithUnit DigitalInputDetails(IProductService productService, Article module)
    {
        var digitalInputs = productService.GetArticlePropertyValue(module.Mlfb, "DigitalInputCount");
        return digitalInputs.IsNull
            ? ValueWithUnit.CreateNull(Unit.Bit)
            : (digitalInputs * ValueWithUnit.Create("1", Unit.Bit)).AsUnit(Unit.Byte).Ceiling();
    }

    /// <summary>
    /// Same rule as DigitalInput for outputs: a null count gives a null bit value, otherwise whole
    /// bytes rounded up.
    /// </summary>
    public static ValueWithUnit DigitalOutput(IProductService productService, Module module)
    {
        var digitalOutputs = productService.GetArticlePropertyValue(module.Mlfb, "DigitalOutputCount");
        return digitalOutputs.IsNull
            ? ValueWithUnit.CreateNull(Unit.Bit)
            : (digitalOutputs * ValueWithUnit.Create("1", Unit.Bit)).AsUnit(Unit.Byte).Ceiling();
    }

    public static ValueWithUnit DigitalOutputDetails(IProductService productService, Article module)
    {
        var digitalOutputs = productService.GetArticlePropertyValue(module.Mlfb, "DigitalOutputCount");
        return digitalOutputs.IsNull
            ? ValueWithUnit.CreateNull(Unit.Bit)
            : (digitalOutputs * ValueWithUnit.Create("1", Unit.Bit)).AsUnit(Unit.Byte).Ceiling();
    }

    /// <summary>
    /// Returns the raw catalog ValueWithUnit for the key; no integer conversion or check is done
    /// here. A Module is accepted wherever an Article is expected.
    /// </summary>
    private static ValueWithUnit GetIntProperty(IProductService productService, Article module, string propertyKey)
    {
        return productService.GetArticlePropertyValue(module.Mlfb, propertyKey);
    }

    /// <summary>
    /// Returns the catalog value stored under AdressSpaceInput, unconverted; MaxOutput does the
    /// same with AdressSpaceOutput.
    /// </summary>
    public static ValueWithUnit MaxInput(IProductService productService, string mlfb)
    {
        return productService.GetArticlePropertyValue(mlfb, "AdressSpaceInput");
    }

    public static ValueWithUnit MaxOutput(IProductService productService, string mlfb)
    {
        return productService.GetArticlePropertyValue(mlfb, "AdressSpaceOutput");
    }
}
