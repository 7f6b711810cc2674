/*
 * MC variant of the motion runtime estimate, reading MC-specific property keys of the CPU article.
 * It adds two kinds of extra runtime on top of the base sum. The first is a cumulative term per
 * axis technology type, scaled by the share of the base total that type does not take. The second
 * is a per-count load for each flexible conveyance type whose dependent multi-carrier components
 * are all present. A technology type missing from any key table surfaces as an ArgumentException
 * naming it.
 */
using System;
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Plugin;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.MotionControl;
using Cyravex.Shared.Units;

namespace Cyravex.Talnedor.Product.CpuAssistant.Core.Calculation.Runtime;

internal class MotionControlRuntimeMcCalculator : MotionControlRuntimeCalculatorBase
{
    private readonly TechnologyRequirementsCalculator _technologyRequirementsCalculator;

    public MotionControlRuntimeMcCalculator(string cpuMlfb, Device device, IMotionControlAccessorProvider accessorProvider, IProductService productService, TechnologyRequirementsCalculator technologyRequirementsCalculator)
        : base(cpuMlfb, device, accessorProvider, productService)
    {
        _technologyRequirementsCalculator = technologyRequirementsCalculator;
    }

    protected override string GetLoadPropertyKey(string technologyType)
    {
        // Any lookup failure, such as a missing key, becomes an ArgumentException naming the type;
        // every key getter in this class follows the same pattern.
        try
        {
            return MotionControlTechnologyTypes.McLoadProperties[technologyType];
        }
        catch
        {
            throw new ArgumentException(technologyType + " has no base load information.");
        }
    }

    protected override ValueWithUnit GetCamLoadFactor()
    {
        // Read from the CPU article, this factor multiplies the cam output cam count in the base
        // class's cam track runtime.
        return ProductService.GetArticlePropertyValue(CpuMlfb, "MotionControlMcLoadCamInCamTrack");
    }

    protected override string GetLoadS12FactorPropertyKey(string technologyType)
    {
        try
        {
            return MotionControlTechnologyTypes.LoadS12FactorMcPropertyKeys[technologyType];
        }
        catch
        {
            throw new ArgumentException(technologyType + " has no factor information.");
        }
    }

    protected override string GetLoadS23FactorPropertyKey(string technologyType)
    {
        try
        {
            return MotionControlTechnologyTypes.LoadS23FactorMcPropertyKeys[technologyType];
        }
        catch
        {
            throw new ArgumentException(technologyType + " has no factor information.");
        }
    }

    protected override string GetLoadN2FactorPropertyKey(string technologyType)
    {
        try
        {
            return MotionControlTechnologyTypes.LoadN2FactorMcPropertyKeys[technologyType];
        }
        catch
        {
            throw new ArgumentException(technologyType + " has no factor information.");
        }
    }

    protected override ValueWithUnit AdditionalRuntime(IDictionary<string, ValueWithUnit> runtimesPerTechType, ValueWithUnit totalBaseRuntime)
    {
        ValueWithUnit valueWithUnit = ValueWithUnit.Create(0.0, Unit.MilliSecond);
        foreach (string axisTechnologyType in MotionControlTechnologyTypes.AxisTechnologyTypes)
        {
            // Only axis types present in the base map with a non-null runtime contribute; any
            // other type adds nothing.
            if (runtimesPerTechType.TryGetValue(axisTechnologyType, out var value) && !value.IsNull)
            {
                valueWithUnit += CalculateAxisCumulativeRuntime(totalBaseRuntime, axisTechnologyType, value);
            }
        }
        // Flexible conveyance types are not looked up in the base map; each one is gated and
        // counted on its own.
        foreach (string flexibleConveyanceTechnologyType in MotionControlTechnologyTypes.FlexibleConveyanceTechnologyTypes)
        {
            valueWithUnit += CalculateFcsLoad(flexibleConveyanceTechnologyType);
        }
        return valueWithUnit;
    }

    private ValueWithUnit CalculateFcsLoad(string techType)
    {
        // Without all dependent multi-carrier components, the type adds nothing, even if its count
        // is non-zero.
        if (!IsFcsValueRelevant(techType))
        {
            return 0.As(Unit.MilliSecond);
        }
        ValueWithUnit valueWithUnit = TechnologyCount(techType);
        if (!(valueWithUnit == 0.As(Unit.Number)))
        {
            // The load is the count times the type's base load property, e.g. 3 × 0.05 ms = 0.15
            // ms; there is no slope or breakpoint here.
            return valueWithUnit * ProductService.GetArticlePropertyValue(CpuMlfb, GetLoadPropertyKey(techType));
        }
        return 0.As(Unit.MilliSecond);
    }

    private bool IsFcsValueRelevant(string techType)
    {
        return _technologyRequirementsCalculator.HasAllDependentMultiCarrierComponents(techType);
    }

    /// <summary>
    /// Computes the perf factor × (1 − runtime/total) × (R0 + count·S − runtime). For example,
    /// total 2 ms, runtime 0.5 ms, R0 0.3 ms, S 0.1 ms, count 4 and perf factor 1.5 give 1.5 × 0.75
    /// × (0.7 − 0.5) = 0.225 ms.
    /// </summary>
    private ValueWithUnit CalculateAxisCumulativeRuntime(ValueWithUnit totalBaseRuntime, string techType, ValueWithUnit runtime)
    {
        ValueWithUnit valueWithUnit = TechnologyCount(techType);
        if (valueWithUnit == 0.As(Unit.Number))
        {
            return 0.As(Unit.MilliSecond);
        }
        ValueWithUnit articlePropertyValue = ProductService.GetArticlePropertyValue(CpuMlfb, GetLoadLinR0PropertyKey(techType));
        ValueWithUnit articlePropertyValue2 = ProductService.GetArticlePropertyValue(CpuMlfb, GetLoadLinSPropertyKey(techType));
        ValueWithUnit articlePropertyValue3 = ProductService.GetArticlePropertyValue(CpuMlfb, "MotionControlCpuPerfFactor");
        ValueWithUnit valueWithUnit2 = articlePropertyValue + valueWithUnit * articlePropertyValue2;
        // This is the share of the base total not taken by this type; a runtime of 0.5 ms out of 2
        // ms gives 0.75.
        ValueWithUnit valueWithUnit3 = 1.As(Unit.Number) - runtime / totalBaseRuntime;
        // A linear load of zero or less yields no extra time. Otherwise the type's own base
        // runtime is subtracted, which gives a negative term when the base runtime exceeds the
        // linear load.
        ValueWithUnit valueWithUnit4 = ((valueWithUnit2 > 0.As(Unit.MilliSecond)) ? (valueWithUnit2 - runtime) : ValueWithUnit.Create(0.0, Unit.MilliSecond));
        return articlePropertyValue3 * valueWithUnit3 * valueWithUnit4;
    }

    /// <summary>
    /// Static because the key tables do not depend on the CPU or the device; only the MC variant
    /// reads these R0 and S keys.
    /// </summary>
    private static string GetLoadLinR0PropertyKey(string technologyType)
    {
        try
        {
            return MotionControlTechnologyTypes.LoadLinR0FactorMcProperties[technologyType];
        }
        catch
        {
            throw new ArgumentException(technologyType + " has no factor information.");
        }
    }

    private static string GetLoadLinSPropertyKey(string technologyType)
    {
        try
        {
            return MotionControlTechnologyTypes.LoadLinSFactorMcProperties[technologyType];
        }
        catch
        {
            throw new ArgumentException(technologyType + " has no factor information.");
        }
    }
}
