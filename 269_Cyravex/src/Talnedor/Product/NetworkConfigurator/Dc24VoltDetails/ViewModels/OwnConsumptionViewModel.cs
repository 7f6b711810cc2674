/*
 * Decides whether a module column shows an info icon and an own-current text, and stores the
 * results in plain properties without change notification. SetOwnConsumption resets both flags on
 * each call, so it can be rerun for another column. OwnCurrentValue is not reset and keeps its
 * last text while TextVisibility is off.
 */
using System;
using System.Globalization;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.IoSystems.Sp;
using Cyravex.SelectionTool.Business.Calculation;

namespace Cyravex.Talnedor.Product.NetworkConfigurator.Dc24VoltDetails.ViewModels
{
    internal class OwnConsumptionViewModel
    {
        private readonly IProductService _productService;
        private readonly ISolutionGraph _solutionGraph;

        public string OwnCurrentValue { get; set; }
        public bool InfoIconVisibility { get; set; }
        public bool TextVisibility { get; set; }

        public OwnConsumptionViewModel(IProductService productService, ISolutionGraph solutionGraph)
        {
            _productService = productService;
            _solutionGraph = solutionGraph;
        }

        public void SetOwnConsumption(ModuleColumn module)
        {
            TextVisibility = false;
            InfoIconVisibility = false;

            // The icon needs all three conditions: the module is not supplied by 2L, it is in the
            // TechnologyModuleServoDrive article group, and it has a base unit accessory with
            // infeed.
            if (false == module.IsSuppliedBy2L && IsTechnologyModuleServoDrive(module.Module) &&
                IsBaseUnitWithInfeed(module.Module))
            {
                InfoIconVisibility = true;
            }

            if (module.IsSuppliedBy2L && module.CurrentOwn > 0)
            {
                TextVisibility = true;
                // Invariant culture is used, so 1.5 always becomes "1.5" whatever the UI language.
                OwnCurrentValue = Convert.ToString(module.CurrentOwn, CultureInfo.InvariantCulture);
            }
        }

        private bool IsBaseUnitWithInfeed(Module module)
        {
            // Only the first accessory that Et200SpHelper classes as a base unit is checked; if
            // there is none, the result is false.
            var accessor = _solutionGraph.GetAccessories(module)
                .FirstOrDefault(a => Et200SpHelper.IsBaseUnit(_productService, a.Mlfb));
            if (null == accessor) return false;
            return CalculationHelper.IsBuWithInfeed(_productService, accessor);
        }

        private bool IsTechnologyModuleServoDrive(Module module)
        {
            return _productService.IsMemberOfArticleGroup(module.Mlfb, "TechnologyModuleServoDrive");
        }
    }
}
