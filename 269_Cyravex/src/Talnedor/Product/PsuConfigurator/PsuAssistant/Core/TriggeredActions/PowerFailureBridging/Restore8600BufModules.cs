/*
 * Restores the buffer-module units of power failure bridging, and only when the current device's
 * product type is "SitopPsu8600". Articles plugged in the device's racks are filtered to members
 * of the buffer-module group. The inherited two-argument GetUpsArticles turns them into UPS
 * articles. The units option comes from the buffer variant in StructureHelper. After the inherited
 * unit properties are set, only the first new unit is made editable.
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
    /// <summary>
    /// Assigns the buffer modules of the SITOP 8600 power failure bridging.
    /// SITOP 8600 has two different types of modules, buffer modules and UPS modules,
    /// which are handled separately.
    /// </summary>
    class Restore8600BufModules : RestorePowerFailureBridgingBase
    {
        public Restore8600BufModules(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer) : base(serviceWrapper, modelInitializer)
        {
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            // The check comes before base.Execute, so none of the inherited restore runs for any
            // other product type.
            if (ServiceWrapper.CurrentDevice.ProductType != "SitopPsu8600") return;
            base.Execute(model, changedOptions);
        }

        private IEnumerable<Article> GetPowerFailureBridgingModules(ISolutionGraph solutionGraph, Device device)
        {
            // Membership is tested on the article number against the group name, so a rack article
            // outside that group is dropped.
            return device.GetArticlesPluggedInRacks<Article>(solutionGraph).Where(article =>
                ServiceWrapper.GroupService.IsMemberOfGroup(article.Mlfb, "SitopPsu8600BufferModule"));

        }

        protected override UserSelectionConfiguratorList GetUnitsOption(IGraph model)
        {
            return StructureHelper.GetPowerFailureBridgingBufUnitsOption(model);
        }

        protected override IEnumerable<IUpsArticle> GetUpsArticles(ISolutionGraph solutionGraph, Device device)
        {
            var powerFailureBridgingModules = GetPowerFailureBridgingModules(solutionGraph, device);
            // This resolves to the inherited overload that takes the article list first and the
            // graph second, so it does not call itself again.
            return GetUpsArticles(powerFailureBridgingModules, solutionGraph);
        }

        protected override void SetUnitsProperties(IGraph model, IList<UserSelectionConfiguratorListElement> newUnits, IList<IUpsArticle> articles)
        {
            base.SetUnitsProperties(model, newUnits, articles);
            var firstModule = newUnits.FirstOrDefault();
            // An empty unit list leaves nothing to mark, so the method ends after the inherited
            // work.
            if (firstModule == null) return;
            SetEditable(model, firstModule, true);
        }
    }
}
