/*
 * Computes input and output address space for modules from the catalog, choosing between a
 * per-channel calculation and a fixed catalog value. Failsafe modules, flagged by the IsFailsafe
 * property, take their digital address space directly from AdressSpaceInput or AdressSpaceOutput.
 * Other modules derive it from channel counts. Analog values are resolution times channel count,
 * converted to bytes and rounded up. Technology modules read their catalog address space and
 * double it when the article belongs to the CountModule group; on the output side, the operation
 * mode can first replace the catalog value.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Calculation.Controller;

public static class AddressSpaceHelperS71500
{
    /// <summary>
    /// Interprets the catalog property as a bool; the result selects the branch in both address
    /// space dispatchers below.
    /// </summary>
    public static bool IsFailsafe(IProductService productService, Module module)
    {
        return productService.GetArticlePropertyValue(module.Mlfb, "IsFailsafe").AsBool();
    }

    /// <summary>
    /// Non-failsafe modules get the count-based value in bits. Failsafe modules get the catalog's
    /// fixed input address space instead.
    /// </summary>
    public static ValueWithUnit DigitalInputAddressSpace(IProductService productService, Module module)
    {
        if (!IsFailsafe(productService, module)) return DigitalInput(productService, module);

        return DigitalInputFailsafe(productService, module.Mlfb);
    }

    public static ValueWithUnit DigitalOutputAddressSpace(IProductService productService, Module module)
    {
        if (!IsFailsafe(productService, module)) return DigitalOutput(productService, module);

        return DigitalOutputFailsafe(productService, module.Mlfb);
    }

    public static ValueWithUnit AnalogInput(IProductService productService, Module module)
    {
        var analogInputs = productService.GetArticlePropertyValue(module.Mlfb, "AnalogInputCount");
        return (CalculationHelper.GetAnalogInputResolution(module.Mlfb, productService) * analogInputs).AsUnit(Unit.Byte)
            .Ceiling();
    }

    public static ValueWithUnit AnalogOutput(IProductService productService, Module module)
    {
        var analogOutputs = productService.GetArticlePropertyValue(module.Mlfb, "AnalogOutputCount");
        return (CalculationHelper.GetAnalogOutputResolution(module.Mlfb, productService) * analogOutputs).AsUnit(Unit.Byte)
            .Ceiling();
    }

    /// <summary>
    /// The count times one bit is rounded up while still in bits. Unlike the S7-1200 helper there
    /// is no byte conversion, so 12 inputs give 12 bits.
    /// </summary>
    public static ValueWithUnit DigitalInput(IProductService productService, Module module)
    {
        return (productService.GetArticlePropertyValue(module.Mlfb, "DigitalInputCount") * ValueWithUnit.Create("1", Unit.Bit))
            .Ceiling();
    }

    /// <summary>
    /// Returns the same catalog value as MaxInput; for failsafe modules this value is used as the
    /// digital input address space.
    /// </summary>
    public static ValueWithUnit DigitalInputFailsafe(IProductService productService, string mlfb)
    {
        return productService.GetArticlePropertyValue(mlfb, "AdressSpaceInput");
    }

    /// <summary>
    /// A missing count returns a null bit value. Otherwise the result stays in bits, for example 16
    /// outputs give 16 bits.
    /// </summary>
    public static ValueWithUnit DigitalOutput(IProductService productService, Module module)
    {
        var digitalOutputs = productService.GetArticlePropertyValue(module.Mlfb, "DigitalOutputCount");
        return digitalOutputs.IsNull
            ? ValueWithUnit.CreateNull(Unit.Bit)
            : (digitalOutputs * ValueWithUnit.Create("1", Unit.Bit)).Ceiling();
    }

    public static ValueWithUnit DigitalOutputFailsafe(IProductService productService, string mlfb)
    {
        return productService.GetArticlePropertyValue(mlfb, "AdressSpaceOutput");
    }

    public static ValueWithUnit MaxInput(IProductService productService, string mlfb)
    {
        return productService.GetArticlePropertyValue(mlfb, "AdressSpaceInput");
    }

    public static ValueWithUnit MaxOutput(IProductService productService, string mlfb)
    {
        return productService.GetArticlePropertyValue(mlfb, "AdressSpaceOutput");
    }

    /// <summary>
    /// Technology modules outside the CountModule group use the catalog input address space as is.
    /// Counting modules use twice that, for example 6 bytes become 12.
    /// </summary>
    internal static ValueWithUnit TechnologyModuleInput(IProductService productService,
        Article article)
    {
        if (!productService.IsMemberOfArticleGroup(article.Mlfb, "CountModule"))
        {
            var technologyModuleWithoutCountingModule = productService.GetArticlePropertyValue(article.Mlfb, "AdressSpaceInput");
            return technologyModuleWithoutCountingModule;
        }

        var technologyModuleWithCountingModule = productService.GetArticlePropertyValue(article.Mlfb, "AdressSpaceInput") * ValueWithUnit.Create(2, Unit.Number);
        return technologyModuleWithCountingModule;
    }

    internal static ValueWithUnit TechnologyModuleOutput(IProductService productService,
        Article article)
    {
        if (!productService.IsMemberOfArticleGroup(article.Mlfb, "CountModule"))
        {
            var technologyModuleWithoutCountingModule = productService.GetArticlePropertyValue(article.Mlfb, "AdressSpaceOutput");
            return technologyModuleWithoutCountingModule;
        }

        ValueWithUnit operationModeAddressSpaceOutput; // on Counting Modules You can set the Operation-Mode. That changes the address-space count.
        // The operation mode read from the article's graph properties overrides the catalog value:
        // motion control gives 4 bytes and manual mode gives 12 bytes. Any other mode, or a null
        // one, falls to the default and uses AdressSpaceOutput.
        switch (GraphPropertiesHelper.GetStringProperty(article, "TmOperationMode"))
        {
            case "TmModeMotionControl":
                operationModeAddressSpaceOutput = ValueWithUnit.Create(4, Unit.Byte);
                break;
            case "TmModeManualMode":
                operationModeAddressSpaceOutput = ValueWithUnit.Create(12, Unit.Byte);
                break;
            default:
                operationModeAddressSpaceOutput = productService.GetArticlePropertyValue(article.Mlfb, "AdressSpaceOutput");
                break;
        }

        // The chosen value is doubled in every case, so motion control ends at 8 bytes and manual
        // mode at 24 bytes.
        var technologyModuleWithCountingModule = operationModeAddressSpaceOutput * ValueWithUnit.Create(2, Unit.Number);
        return technologyModuleWithCountingModule;
    }
}
