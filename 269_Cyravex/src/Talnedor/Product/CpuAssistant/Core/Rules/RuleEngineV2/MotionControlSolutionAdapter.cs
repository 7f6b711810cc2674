/*
 * Turns solution-model modules and accessories into the rule engine's Cpu and MemoryCard wrappers.
 * It keeps the product service, graph and motion control service so that every wrapper it creates
 * gets the same dependencies. It also exposes the base adapter it extends, which Cpu passes on to
 * its Module base.
 */
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.MotionControl;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;
using SolutionModel = Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Talnedor.Product.CpuAssistant.Core.Rules.RuleEngineV2;

internal class MotionControlSolutionAdapter : IMotionControlSolutionAdapter
{
    private readonly IProductService _productService;
    private readonly ISolutionGraph _solutionGraph;
    private readonly IMotionControlService _motionControlService;
    private readonly IDeviceFactoryService _deviceFactoryService;

    public MotionControlSolutionAdapter(ISolutionAdapter baseSolutionAdapter, IProductService productService,
        ISolutionGraph solutionGraph, IMotionControlService motionControlService, IDeviceFactoryService deviceFactoryService)
    {
        _productService = productService;
        _solutionGraph = solutionGraph;
        _motionControlService = motionControlService;
        _deviceFactoryService = deviceFactoryService;
        BaseSolutionAdapter = baseSolutionAdapter;
    }

    /// <summary>
    /// Forwarded by Cpu to its Module base constructor, so general module behaviour goes through
    /// this adapter.
    /// </summary>
    public ISolutionAdapter BaseSolutionAdapter { get; }

    public ICpu CreateCpu(SolutionModel.Module cpu)
    {
        // The module's owning device is looked up to get the device modifier the Module base
        // needs, and the new Cpu receives this adapter so its memory card comes from the same
        // factory.
        Device device = cpu.GetDevice(_solutionGraph);
        var deviceModifier = _deviceFactoryService.GetDeviceModifier(_solutionGraph, device);
        return new Cpu(cpu, _productService, _motionControlService, _solutionGraph, this, deviceModifier);
    }

    public IMemoryCard CreateMemoryCard(SolutionModel.Accessory accessory)
    {
        return new MemoryCard(accessory, _productService, _solutionGraph);
    }
}
