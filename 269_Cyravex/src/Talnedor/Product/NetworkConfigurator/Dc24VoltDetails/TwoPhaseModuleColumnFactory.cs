/*
 * Creates TwoPhaseModuleColumn instances, holding the product, calculation and locale services
 * given once at construction and passing them on with each call's module, device and solution
 * graph.
 */
using Cyravex.Base.Locale;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Talnedor.Product.NetworkConfigurator.Dc24VoltDetails.Controls;
using Cyravex.Talnedor.Product.NetworkConfigurator.Dc24VoltDetails.ViewModels;

namespace Cyravex.Talnedor.Product.NetworkConfigurator.Dc24VoltDetails;

internal class TwoPhaseModuleColumnFactory : IModuleColumnFactory
{
    private readonly IProductService _productService;
    private readonly IDc24VoltCalculationService _dc24VoltCalculationService;
    private readonly ILocaleAppComponent _localeAppComponent;

    public TwoPhaseModuleColumnFactory(IProductService productService,
        IDc24VoltCalculationService dc24VoltCalculationService, ILocaleAppComponent localeAppComponent)
    {
        _productService = productService;
        _dc24VoltCalculationService = dc24VoltCalculationService;
        _localeAppComponent = localeAppComponent;
    }

    public IModuleColumn Create(Module module, Device device, ISolutionGraph solutionGraph)
    {
        // Each call returns a new column, whose constructor also builds columns for the module's
        // plugged modules.
        return new TwoPhaseModuleColumn(_productService, _dc24VoltCalculationService, _localeAppComponent,
            solutionGraph, device, module);
    }
}
