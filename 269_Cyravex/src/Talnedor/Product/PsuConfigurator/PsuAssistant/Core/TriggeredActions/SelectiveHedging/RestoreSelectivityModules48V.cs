/*
 * Restores 48V selectivity module selections only when the model's selected power supply is a 48V
 * DC unit. Like the sibling restore actions, it gives the base class RestoreSelectiveHedging the
 * 48V selectivity articles of the current device, their units option and a group test, and it
 * supplies no PSU option.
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
    /// Restores all 48V selectivity module options including the related PSU configuration (if they were changed previously)
    /// </summary>
    internal class RestoreSelectivityModules48V : RestoreSelectiveHedging
    {
        public RestoreSelectivityModules48V(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer)
            : base(serviceWrapper, modelInitializer)
        {
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {            
            // This guard reads the selected power supply from the model, unlike the sibling
            // guards, which check the current device's product type.
            var selectedPowerSupply = StructureHelper.GetSelectedPowerSupply(model);
            // A missing selection or a non-48V supply skips the restore entirely.
            if (selectedPowerSupply == null || !ServiceWrapper.Dc48VoltCalculationService.IsDc48VPowerSupply(selectedPowerSupply))
            {
                return;
            }

            base.Execute(model, changedOptions); 
        }

        protected override IEnumerable<Article> GetSelectiveHedgingModules()
        {
            // This lazy filter over the current device's articles passes only SelectivityModule48V
            // members, which are exactly the ones RestoreSelectivityModules excludes.
            return  ServiceWrapper.GlobalSolutionGraph.GetArticles(ServiceWrapper.CurrentDevice).Where(art => ServiceWrapper.ProductService.IsMemberOfArticleGroup(art.Mlfb, ArticleGroupConstants.SelectivityModule48V));
        }

        protected override UserSelectionConfiguratorList GetSelectiveHedgingUnitsOption(IGraph model)
        {
            return StructureHelper.GetSelectivityModules48VUnits(model);
        }

        protected override UserSelectionConfiguratorList GetSelectiveHedgingPsuOption(IGraph model)
        {
            // No PSU option is restored for 48V selectivity modules.
            return null;
        }

        protected override bool IsSelectiveHedgingModule(Article article)
        {
            // The membership test uses GroupService, while GetSelectiveHedgingModules uses
            // ProductService for the same group.
            return ServiceWrapper.GroupService.IsMemberOfGroup(article.Mlfb, ArticleGroupConstants.SelectivityModule48V);            
        }    
    }
}
