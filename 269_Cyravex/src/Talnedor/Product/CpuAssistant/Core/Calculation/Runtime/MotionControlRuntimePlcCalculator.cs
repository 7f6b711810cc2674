/*
 * PLC variant of the motion runtime estimate. It keeps the base formula unchanged and reads the
 * PLC-specific base load, slope, breakpoint and cam factor property keys of the CPU article.
 * AdditionalRuntime is not overridden, so the result is just the per-type sum.
 */
using System;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Plugin;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.MotionControl;
using Cyravex.Shared.Units;

namespace Cyravex.Talnedor.Product.CpuAssistant.Core.Calculation.Runtime;

internal class MotionControlRuntimePlcCalculator : MotionControlRuntimeCalculatorBase
{
    public MotionControlRuntimePlcCalculator(string cpuMlfb, Device device, IMotionControlAccessorProvider accessorProvider, IProductService productService)
        : base(cpuMlfb, device, accessorProvider, productService)
    {
    }

    protected override string GetLoadPropertyKey(string technologyType)
    {
        // Any lookup failure, such as a type missing from the table, becomes an ArgumentException
        // naming the type; the three factor key getters below follow the same pattern.
        try
        {
            return MotionControlTechnologyTypes.PlcLoadProperties[technologyType];
        }
        catch
        {
            throw new ArgumentException(technologyType + " has no base load information.");
        }
    }

    protected override ValueWithUnit GetCamLoadFactor()
    {
        // Read from the CPU article, this factor multiplies the cam output cam count folded into
        // the cam track runtime.
        return ProductService.GetArticlePropertyValue(CpuMlfb, "MotionControlPlcLoadCamInCamTrack");
    }

    protected override string GetLoadS12FactorPropertyKey(string technologyType)
    {
        try
        {
            return MotionControlTechnologyTypes.LoadS12FactorPlcPropertyKeys[technologyType];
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
            return MotionControlTechnologyTypes.LoadS23FactorPlcPropertyKeys[technologyType];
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
            return MotionControlTechnologyTypes.LoadN2FactorPlcPropertyKeys[technologyType];
        }
        catch
        {
            throw new ArgumentException(technologyType + " has no factor information.");
        }
    }
}
