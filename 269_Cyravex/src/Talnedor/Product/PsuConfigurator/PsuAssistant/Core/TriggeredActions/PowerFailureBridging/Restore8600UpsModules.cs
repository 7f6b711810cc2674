/*
 * Restores the UPS-module units of power failure bridging, and only when the current device's
 * product type is "SitopPsu8600". Articles plugged in the device's racks are kept when they belong
 * to the UPS-module group. The inherited two-argument GetUpsArticles converts them into UPS
 * articles. The units option comes from the UPS variant in StructureHelper. Unlike the buffer
 * variant, every new unit is made editable once the inherited properties are set.
 */
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.ValueObjects.PowerFailureBridging;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.TriggeredActions.PowerFailureBridging
{
    class Restore8600UpsModules : RestorePowerFailureBridgingBase
    {
        public Restore8600UpsModules(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer) : base(serviceWrapper, modelInitializer)
        {
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            // Returning here skips the whole inherited restore for other product types.
            if (ServiceWrapper.CurrentDevice.ProductType != "SitopPsu8600") return;
            base.Execute(model, changedOptions);
        }

        private IEnumerable<Article> GetPowerFailureBridgingModules(ISolutionGraph solutionGraph, Device device)
        {
            // Only articles whose number is in the UPS-module group pass, so buffer modules in the
            // same racks are not picked up here.
            return device.GetArticlesPluggedInRacks<Article>(solutionGraph).Where(article =>
                ServiceWrapper.GroupService.IsMemberOfGroup(article.Mlfb, "SitopPsu8600UpsModule"));
        }

        protected override UserSelectionConfiguratorList GetUnitsOption(IGraph model)
        {
            return StructureHelper.GetPowerFailureBridgingUpsUnitsOption(model);
        }

        protected override void SetUnitsProperties(IGraph model, IList<UserSelectionConfiguratorListElement> newUnits, IList<IUpsArticle> articles)
        {
            base.SetUnitsProperties(model, newUnits, articles);
            // Each unit is marked editable, not just the first, and an empty list leaves the loop
            // with nothing to do.
            foreach (var module in newUnits)
            {
                SetEditable(model, module, true);
            }
        }

        protected override IEnumerable<IUpsArticle> GetUpsArticles(ISolutionGraph solutionGraph, Device device)
        {
            var powerFailureBridgingModules = GetPowerFailureBridgingModules(solutionGraph, device);
            // This resolves to the inherited overload with the article list first, so it does not
            // recurse.
            return GetUpsArticles(powerFailureBridgingModules, solutionGraph);
        }
    }
}
