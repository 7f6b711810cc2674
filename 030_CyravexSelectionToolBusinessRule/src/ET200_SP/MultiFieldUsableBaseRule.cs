/*
 * Shared flow for the multi-field rules on ET200_SP devices. For each selected device it finds the
 * plugged multi-field interface module and collects all modules plugged into the device's racks.
 * It then asks the subclass which of them conflict. When any do, the subclass writes the
 * violations and the device fact is retracted; otherwise nothing is recorded.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.SelectionTool.Business.Calculation.IoSystems;
using DeviceExtensions = Cyravex.Business.SelectionTool.Model.Extensions.DeviceExtensions;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP
{
    public abstract class MultiFieldUsableBaseRule : BaseDeviceRuleEt200Sp
    {
        private Et200SpMultiFieldCompatibilityChecker _compatibilityChecker;

        /// <summary>
        /// The checker is created from ProductService on first access and reused by this rule
        /// instance for every later device.
        /// </summary>
        protected Et200SpMultiFieldCompatibilityChecker CompatibilityChecker =>
            _compatibilityChecker ?? (_compatibilityChecker =
                new Et200SpMultiFieldCompatibilityChecker(ProductService));

        protected override void OnDeviceSelected(Device device)
        {
            IArticle multiFieldIm = CompatibilityChecker.PluggedMultiFieldInterfaceModule(device, SolutionGraph);
            // ToList materialises the subclass result once, so the emptiness test and
            // CreateViolations see the same articles.
            List<IArticle> violatingArticles = ArticlesInViolation(multiFieldIm,
                    device.GetArticlesAllPluggedInRacks<Module>(SolutionGraph))
                .ToList();
            // With no conflicting articles, the device stays in the fact store and no violation is
            // added.
            if (!violatingArticles.Any())
                return;

            CreateViolations(device, multiFieldIm, violatingArticles);
            // Retracting only happens after the violations are written, so a conflicting device is
            // not matched again by rules that need it.
            FactLocator.Retract(device);
        }

        public override bool When()
        {
            if (!base.When())
                return false;

            return IterateDevices(d => d.DeviceTypeId == "ET200_SP");
        }

        protected abstract void CreateViolations(Device device, IArticle multiFieldIm, List<IArticle> violatingArticles);

        protected abstract IEnumerable<IArticle> ArticlesInViolation(IArticle multiFieldIm,
            IEnumerable<IArticle> pluggedArticles);
    }
}
