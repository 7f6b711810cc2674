/*
 * Restores buffer modules into the buffer module articles list, but only when the selected power
 * supply runs on 24 V DC and is not a DC converter. All other cases, including no selection, leave
 * the model untouched. The overrides supply the pieces the base restore uses. GetUnitsOption names
 * the target list. GetUpsArticles turns the device's modules in the "SitopBufferModule" group into
 * UPS articles. SetUnitsProperties also makes the first restored element editable.
 */
using Cyravex.Base.Text;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.ValueObjects;
using Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.ValueObjects.PowerFailureBridging;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.TriggeredActions.PowerFailureBridging
{
    internal class RestoreBufferModules : RestorePowerFailureBridgingBase
    {
        /// <summary>
        /// Kept here so Execute can reach the 24 V and product services; the module filter below
        /// uses the inherited ServiceWrapper instead.
        /// </summary>
        private readonly ServiceWrapper _serviceWrapper;

        internal RestoreBufferModules(
            ServiceWrapper serviceWrapper,
            IModelInitializer modelInitializer) : base(serviceWrapper, modelInitializer)
        {
            _serviceWrapper = serviceWrapper;
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            var selectedPowerSupply = StructureHelper.GetSelectedPowerSupply(model);
            // A null or empty selection means there is no power supply to restore modules for, so
            // the method exits before any service lookups.
            if (string.IsNullOrEmpty(selectedPowerSupply))
            {
                return;
            }

            var isDc24VPowerSupply = _serviceWrapper.Dc24VoltCalculationService.IsDc24VPowerSupply(selectedPowerSupply);
            var deviceIds = _serviceWrapper.ProductService.GetDeviceTypeIdsForArticle(selectedPowerSupply).ToList();
            // Both conditions must hold. A 24 V supply whose device type ids include
            // "SitopDcConverter" is skipped, and so is any supply that is not 24 V.
            if (isDc24VPowerSupply && !deviceIds.Contains("SitopDcConverter"))
            {
                base.Execute(model, changedOptions);
            }
        }

        private IEnumerable<Article> GetPowerFailureBridgingModules(ISolutionGraph solutionGraph, Device device)
        {
            // ToList materialises all Module articles of the device first; the group filter then
            // runs lazily each time the result is enumerated.
            return device
                   .GetArticlesAll<Module>(solutionGraph)
                   .ToList()
                   .Where(article => ServiceWrapper.GroupService.IsMemberOfGroup(article.Mlfb, "SitopBufferModule"));
        }

        protected override UserSelectionConfiguratorList GetUnitsOption(IGraph model)
        {
            return StructureHelper.GetBufferModuleArticlesListOption(model);
        }

        protected override IEnumerable<IUpsArticle> GetUpsArticles(ISolutionGraph solutionGraph, Device device)
        {
            var modules = GetPowerFailureBridgingModules(solutionGraph, device);
            // Hands the filtered modules to the two-argument GetUpsArticles overload, which turns
            // them into IUpsArticle entries.
            return GetUpsArticles(modules, solutionGraph);
        }

        protected override void SetUnitsProperties(IGraph model, IList<UserSelectionConfiguratorListElement> newUnits, IList<IUpsArticle> articles)
        {
            // The base properties are applied first, so the editable flag set below is not
            // overwritten by them.
            base.SetUnitsProperties(model, newUnits, articles);

            // Only the first new element becomes editable. An empty list returns without changes.
            var element = newUnits.FirstOrDefault();
            if (element == null)
            {
                return;
            }

            SetEditable(model, element, true);
        }
    }
}
