/*
 * Finds the first RTD/TC module of a device that sits on a base unit whose type is not "A1". The
 * modules are those in the "CompensationTypeRDT" article group. For each one, the first accessory
 * in the "BaseUnit" group supplies the "BuType" property. GetFirstOrNullConstraintResult returns
 * that module with its type, or null when every such module has no base unit or an "A1" one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Business.Rules.ET200_SP.Helper.ValueObjects;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP.Helper;
/// <summary>
/// Helper class for the RTD/TC module thermocouple rule.
/// </summary>
internal class RtdTcModulThermocoupleRuleHelper
{
    private readonly IProductService _productService;

    public RtdTcModulThermocoupleRuleHelper(IProductService productService)
    {
        _productService = productService;
    }

    /// <summary>
    /// Gets the base unit type for a device where an RDT/TC module is plugged into.
    /// </summary>
    /// <param name="deviceGraph">Graph of the device containing the module.</param>
    /// <param name="rtdtcModule">The module to check. </param>
    private ValueWithUnit? GetBaseUnitType(ISolutionGraph deviceGraph, Module rtdtcModule)
    {
        Accessory? baseUnit = rtdtcModule.GetAccessories(deviceGraph)
            .FirstOrDefault(article => _productService.IsMemberOfArticleGroup(article.Mlfb, "BaseUnit"));
        if (null == baseUnit)
        {
            return null;
        }

        return _productService.GetArticlePropertyValue(baseUnit.Mlfb, "BuType");
    }

    /// <summary>
    /// Stops at the first match in the order the device returns its modules, so at most one result
    /// is produced per device. Null also covers a device with no such modules.
    /// </summary>
    internal RtdTcModulThermocoupleResult? GetFirstOrNullConstraintResult(ISolutionGraph deviceGraph, Device device)
    {
        List<Module> rtdtcModules = GetRtdTcModules(deviceGraph, device, _productService).ToList();
        if (!rtdtcModules.Any())
        {
            return null;
        }

        foreach (Module rtdtcModule in rtdtcModules)
        {   
            ValueWithUnit? buType = GetBaseUnitType(deviceGraph, rtdtcModule);
            if (null == buType)
            {
                continue;
            }

            // Compared as a string, which is ordinal and case-sensitive.
            if (buType.AsString() == "A1")
            {
                continue;
            }

            return new RtdTcModulThermocoupleResult(rtdtcModule, buType.AsString());
        }

        return null;
    }

    /// <summary>
    /// The null checks run when the method is called, not when the result is enumerated, because
    /// only the Where is deferred.
    /// </summary>
    private IEnumerable<Module> GetRtdTcModules(ISolutionGraph deviceGraph, Device device,
        IProductService productService)
    {
        ArgumentNullException.ThrowIfNull(device);
        ArgumentNullException.ThrowIfNull(productService);
        return device.GetArticlesAllWithOrderOnly<Module>(deviceGraph).Where(module =>
            productService.IsMemberOfArticleGroup(module.Mlfb, "CompensationTypeRDT"));
    }
}
