/*
 * Restores selectivity module selections for every device except SitopPsu8600, leaving out 48V
 * selectivity modules, which RestoreSelectivityModules48V covers. The overrides give the base
 * class RestoreSelectiveHedging the matching articles of the current device, the selectivity units
 * option and a group test, and they supply no PSU option.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.TriggeredActions.SelectiveHedging
{
    /// <summary>
    /// Restores all selectivity module options including the related PSU configuration (if they were changed previously) 
    /// </summary>
    internal class RestoreSelectivityModules : RestoreSelectiveHedging
    {
        public RestoreSelectivityModules(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer)
            : base(serviceWrapper, modelInitializer)
        {
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            // SitopPsu8600 devices are handled by RestoreCnxExtensionModules, so this returns
            // before the base logic runs.
            if (DeviceTypes.PowerSupplies.SitopPsu8600 == ServiceWrapper.CurrentDevice.ProductType)
            {
                return;
            }

            base.Execute(model, changedOptions);           
        }

        protected override IEnumerable<Article> GetSelectiveHedgingModules()
        {
            // Only articles of the current device are considered. The filter is lazy, so its group
            // lookups run again on each enumeration. An article that belongs to both
            // SelectivityModule and SelectivityModule48V is dropped.
            return ServiceWrapper.GlobalSolutionGraph.GetArticles(ServiceWrapper.CurrentDevice).Where(art => ServiceWrapper.ProductService.IsMemberOfArticleGroup(art.Mlfb, ArticleGroupConstants.SelectivityModule)
                                                                                                     && !ServiceWrapper.GroupService.IsMemberOfGroup(art.Mlfb, ArticleGroupConstants.SelectivityModule48V));
        }

        protected override UserSelectionConfiguratorList GetSelectiveHedgingUnitsOption(IGraph model)
        {
            return StructureHelper.GetSelectivityModulesUnits(model);
        }

        protected override UserSelectionConfiguratorList GetSelectiveHedgingPsuOption(IGraph model)
        {
            // Null means there is no PSU option for this module kind, unlike the CNX variant.
            return null;
        }

        protected override bool IsSelectiveHedgingModule(Article article)
        {
            // Mirrors the filter in GetSelectiveHedgingModules, but checks the first group with
            // GroupService rather than ProductService.
            return ServiceWrapper.GroupService.IsMemberOfGroup(article.Mlfb, ArticleGroupConstants.SelectivityModule)
                   && !ServiceWrapper.GroupService.IsMemberOfGroup(article.Mlfb, ArticleGroupConstants.SelectivityModule48V);
        }
    }
}
