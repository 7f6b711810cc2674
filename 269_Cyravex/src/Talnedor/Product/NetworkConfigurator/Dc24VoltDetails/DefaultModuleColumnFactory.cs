/*
 * Builds the column view model for one module of a device. It hands every column the same product,
 * DC 24 V calculation and locale services, which were injected once, together with the graph,
 * device and module given per call.
 */
using Cyravex.Base.Locale;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Talnedor.Product.NetworkConfigurator.Dc24VoltDetails.Controls;
using Cyravex.Talnedor.Product.NetworkConfigurator.Dc24VoltDetails.ViewModels;

namespace Cyravex.Talnedor.Product.NetworkConfigurator.Dc24VoltDetails;

internal class DefaultModuleColumnFactory : IModuleColumnFactory
{
    private readonly IProductService _productService;
    private readonly IDc24VoltCalculationService _dc24VoltCalculationService;
    private readonly ILocaleAppComponent _localeAppComponent;

    public DefaultModuleColumnFactory(
        IProductService productService, IDc24VoltCalculationService dc24VoltCalculationService,
        ILocaleAppComponent localeAppComponent)
    {
        _productService = productService;
        _dc24VoltCalculationService = dc24VoltCalculationService;
        _localeAppComponent = localeAppComponent;
    }

    /// <summary>
    /// Each call returns a new ModuleColumn; nested columns for plugged modules are created inside
    /// that constructor, not through this factory.
    /// </summary>
    public IModuleColumn Create(Module module, Device device, ISolutionGraph solutionGraph)
    {
        return new ModuleColumn(_productService, _dc24VoltCalculationService, _localeAppComponent, solutionGraph, device, module);
    }
}
