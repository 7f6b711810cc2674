/*
 * Restores CNX extension module selections, and the PSU consumer units option tied to them, by
 * filling the hooks of the base class RestoreSelectiveHedging with the SitopPsu8600
 * extension-module group. Execute acts only for SitopPsu8600 devices, the reverse of the guard in
 * RestoreSelectivityModules, so for any one device at most one of the two proceeds to the base
 * logic.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.TriggeredActions.SelectiveHedging
{
    /// <summary>
    /// Restores all CNX extension module options including the related PSU configuration (if they were changed previously)
    /// </summary>
    internal class RestoreCnxExtensionModules : RestoreSelectiveHedging
    {
        /// <summary>
        /// The article query and the membership test both use this group name, so changing it
        /// changes both.
        /// </summary>
        private const string CnxExtensionModuleGroup = "SitopPsu8600ExtensionModule";

        public RestoreCnxExtensionModules(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer)
            : base(serviceWrapper, modelInitializer)
        {
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            // Any other product type returns here and leaves the model and the changed options
            // untouched.
            if (DeviceTypes.PowerSupplies.SitopPsu8600 != ServiceWrapper.CurrentDevice.ProductType)
            {
                return;
            }

            base.Execute(model, changedOptions);           
        }

        protected override IEnumerable<Article> GetSelectiveHedgingModules()
        {
            // Collects articles from all racks plugged into the current device, not only the
            // device itself. ToList runs the group filter once here rather than on each
            // enumeration.
            return ServiceWrapper.CurrentDevice.GetArticlesAllPluggedInRacks<Article>(ServiceWrapper.GlobalSolutionGraph).Where(art => ServiceWrapper.ProductService.IsMemberOfArticleGroup(art.Mlfb, CnxExtensionModuleGroup)).ToList();
        }

        protected override UserSelectionConfiguratorList GetSelectiveHedgingUnitsOption(IGraph model)
        {
            return StructureHelper.GetCnxExtensionModulesUnits(model);
        }

        protected override UserSelectionConfiguratorList GetSelectiveHedgingPsuOption(IGraph model)
        {
            return StructureHelper.GetPsuConsumersUnitsOption(model);
        }

        protected override bool IsSelectiveHedgingModule(Article article)
        {
            // Articles that IsSelectiveHedgingPsu accepts by Mlfb also count, so the related PSU
            // is treated as part of this hedging set alongside the group members.
            return ServiceWrapper.GroupService.IsMemberOfGroup(article.Mlfb, CnxExtensionModuleGroup)
                   || IsSelectiveHedgingPsu(article.Mlfb);
        }
    }
}
