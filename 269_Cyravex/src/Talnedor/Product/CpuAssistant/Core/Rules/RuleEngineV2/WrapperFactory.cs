/*
 * Turns the solution graph's controller devices into IMotionControlDevice wrappers that the rules
 * run against. The constructor wraps the given solution adapter in a MotionControlSolutionAdapter
 * once. Every wrapper it produces shares that adapter, the graph and the services.
 */
#nullable enable
using System;
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.MotionControl;
using System.Linq;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;

namespace Cyravex.Talnedor.Product.CpuAssistant.Core.Rules.RuleEngineV2;

internal class WrapperFactory
{
    private readonly ISolutionGraph _graph;
    private readonly IProductService _productService;
    private readonly IMotionControlService _motionControlHelper;
    private readonly IMotionControlSolutionAdapter _solutionAdapter;

    public WrapperFactory(ISolutionGraph graph, IProductService productService, IMotionControlService motionControlHelper, ISolutionAdapter solutionAdapter, IDeviceFactoryService deviceFactoryService)
    {
        _graph = graph;
        _productService = productService;
        _motionControlHelper = motionControlHelper;
        _solutionAdapter = new MotionControlSolutionAdapter(solutionAdapter, productService, graph, motionControlHelper, deviceFactoryService);
    }

    public IEnumerable<IMotionControlDevice> MotionControlDevices()
    {
        // The selection is lazy, so every enumeration creates new wrappers and none are reused
        // across calls.
        return MotionControlBusinessDevices.Select((Device d) => new MotionControlDevice(d, _motionControlHelper, _graph, _productService, _solutionAdapter));
    }

    /// <summary>
    /// Keeps only the graph devices whose DeviceTypeId appears in the motion control service's
    /// controller device types.
    /// </summary>
    private IEnumerable<Device> MotionControlBusinessDevices => _graph.GetIdentifiables<Device>().Where((Device d) => _motionControlHelper.ControllerDeviceTypes.Contains(d.DeviceTypeId));
}
