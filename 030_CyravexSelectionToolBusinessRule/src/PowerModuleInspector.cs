/*
 * Reports whether a device has a power module. It collects the Module articles plugged into the
 * device's racks in the solution graph and asks the product service whether any module's Mlfb
 * belongs to the "Powermodule" article group.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.SelectionTool.Business.Rules;

public class PowerModuleInspector
{
    private readonly IProductService _productService;
    private readonly ISolutionGraph _solutionGraph;

    public PowerModuleInspector(IProductService productService, ISolutionGraph solutionGraph)
    {
        _productService = productService;
        _solutionGraph = solutionGraph;
    }

    public bool HasPowerModule(Device device)
    {
        // Any stops at the first match, so no more product-service lookups are made after it.
        return device.GetArticlesPluggedInRacks<Module>(_solutionGraph).Any(IsPowerModule);
    }

    private bool IsPowerModule(Module module)
    {
        return _productService.IsMemberOfArticleGroup(module.Mlfb, "Powermodule");
    }
}
