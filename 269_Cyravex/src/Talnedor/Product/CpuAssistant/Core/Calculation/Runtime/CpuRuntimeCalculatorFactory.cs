/*
 * Builds the runtime calculators for one CPU article number and one device, passing each the
 * accessor provider, product service and motion control service given at construction. The motion
 * MC and PLC calculators share one base formula and differ only in which article properties they
 * read. The MC calculator also gets a technology requirements calculator built for the same
 * device. The failsafe calculator instead takes a device analyzer from the caller.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Plugin;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.MotionControl;
using Cyravex.SelectionTool.Business.Calculation.Failsafe;
using Cyravex.Talnedor.Product.CpuAssistant.Core.Calculation.Runtime.Failsafe;

namespace Cyravex.Talnedor.Product.CpuAssistant.Core.Calculation.Runtime;

internal class CpuRuntimeCalculatorFactory
{
    private readonly IMotionControlAccessorProvider _accessorProvider;

    private readonly IProductService _productService;

    private readonly IMotionControlService _motionControlService;

    public CpuRuntimeCalculatorFactory(IMotionControlAccessorProvider accessorProvider, IProductService productService, IMotionControlService motionControlService)
    {
        _accessorProvider = accessorProvider;
        _productService = productService;
        _motionControlService = motionControlService;
    }

    /// <summary>
    /// A new TechnologyRequirementsCalculator is built on each call and bound to this device, so it
    /// is never shared between calculators.
    /// </summary>
    public ICpuRuntimeCalculator CreateMotionMcCalculator(string cpuMlfb, Device device)
    {
        return new MotionControlRuntimeMcCalculator(cpuMlfb, device, _accessorProvider, _productService, new TechnologyRequirementsCalculator(device, _motionControlService));
    }

    public ICpuRuntimeCalculator CreateMotionPlcCalculator(string cpuMlfb, Device device)
    {
        return new MotionControlRuntimePlcCalculator(cpuMlfb, device, _accessorProvider, _productService);
    }

    public ICpuRuntimeCalculator CreateFailsafeCalculator(string cpuMlfb, Device device, IFailsafeDeviceAnalyzer failsafeDeviceAnalyzer)
    {
        return new FailsafeRuntimeCalculator(cpuMlfb, device, failsafeDeviceAnalyzer);
    }
}
