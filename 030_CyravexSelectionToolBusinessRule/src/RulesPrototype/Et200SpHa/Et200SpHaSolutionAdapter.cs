using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200SpHa;

internal class Et200SpHaSolutionAdapter : IEt200SpHaSolutionAdapter
{
    private readonly IProductService _productService;
    private readonly Cyravex.Business.SelectionTool.Model.ISolutionGraph _solutionGraph;
    private readonly ISolutionAdapter _adapter;
    private readonly IDeviceFactoryService _deviceFactoryService;

    public Et200SpHaSolutionAdapter(
        Cyravex.Business.SelectionTool.Model.ISolutionGraph solutionGraph,
        IProductService productService,
        ISolutionAdapter adapter,
        IDeviceFactoryService deviceFactoryService)
    {
        _productService = productService;
        _solutionGraph = solutionGraph;
        _adapter = adapter;
        _deviceFactoryService = deviceFactoryService;
    }

    public IEt200SpHaInterfaceModule CreateNullInterfaceModule()
    {
        return new Et200SpHaNullInterfaceModule();
    }

    public IEt200SpHaInterfaceModule CreateInterfaceModule(Cyravex.Business.SelectionTool.Model.Module module)
    {
        // The modifier is resolved per module, so additions go to that module's own device.
        var device = module.GetDevice(_solutionGraph);
        var deviceModifier = _deviceFactoryService.GetDeviceModifier(_solutionGraph, device);
        // Passing this lets the new IM create and wrap partner IMs through the same adapter.
        return new Et200SpHaInterfaceModule(module, _productService, _solutionGraph, _adapter, this, deviceModifier);
    }

    public IEt200SpHaTerminalBlock CreateTerminalblock(
        Cyravex.Business.SelectionTool.Model.Accessory terminalBlock,
        IPluggedModule module)
    {
        return new Et200SpHaTerminalBlock(terminalBlock, module, _productService, _solutionGraph);
    }
}
