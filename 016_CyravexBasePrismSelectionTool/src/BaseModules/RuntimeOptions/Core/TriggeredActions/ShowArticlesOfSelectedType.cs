/*
 * Reacts to a change of the control device type or panel type option by showing the matching mlfb
 * option and filling it with the articles of the chosen type. Execute gives the panel type
 * precedence: it is used when it has a value and is visible, otherwise the control device type is
 * used under the same condition, and if neither qualifies both mlfb options are hidden. Candidates
 * are looked up through services resolved from the service locator on each call, and the final
 * list is handed to SetAvailableValuesAndTrySelectValue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Windows.SelectionTool;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Graph;
using Cyravex.ServiceLocation;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Collections;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.RuntimeOptions.Core.TriggeredActions
{
    internal class ShowArticlesOfSelectedType : TriggeredActionBase
    {
        /// <summary>
        /// Shows the CPU mlfb, hides the panel mlfb and offers the members of the RuntimeOptions
        /// group whose device type ids include the selected control device type.
        /// </summary>
        private void CpuTypeOption(
            UserSelectionConfiguratorOptionalString cpuMlfbOption,
            UserSelectionConfiguratorOptionalString panelMlfbOption,
            UserSelectionConfiguratorOptionalString controlDeviceTypeOption)
        {
            cpuMlfbOption.Visible = true;
            panelMlfbOption.Visible = false;
            var cpuType = controlDeviceTypeOption.Value;
            var groupService = ServiceLocator.Current.GetInstance<IGroupService>();
            var runtimeCpus = groupService.GetGroupMembers("RuntimeOptions");
            var productService = ServiceLocator.Current.GetInstance<IProductService>();
            // Every device type id of each article is compared, as every one of them is offered
            // as a type, so an article listed under several types matches through each of them.
            var availableCpus = runtimeCpus.Where(
                runtimeCpu => productService.GetDeviceTypeIdsForArticle(runtimeCpu).Contains(cpuType)).ToList();
            // OrderBy on a bool puts articles outside the Siplus group first. Because it is
            // stable, it keeps the original order within each half; for example, [S1, C1, S2, C2]
            // becomes [C1, C2, S1, S2].
            availableCpus = availableCpus.OrderBy(
                cpu => productService.IsMemberOfArticleGroup(cpu, "Siplus")).ToList();
            SetAvailableValuesAndTrySelectValue(cpuMlfbOption, availableCpus);
        }
        
        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "ControlDeviceType";
                yield return "PanelType";
            }
        }

        public override void Execute(IGraph model,
            IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            var panelTypeOption = StructureHelper.GetPanelTypeOption(model);
            var controlDeviceTypeOption = StructureHelper.GetControlDeviceTypeOption(model);
            var panelMlfbOption = StructureHelper.GetPanelMlfbOption(model);
            var cpuMlfbOption = StructureHelper.GetCpuMlfbOption(model);

            if (panelTypeOption.HasValue && panelTypeOption.Visible)
            {
                PanelTypeOption(
                    panelMlfbOption,
                    cpuMlfbOption,
                    panelTypeOption);
            }
            else if (controlDeviceTypeOption.HasValue && controlDeviceTypeOption.Visible)
            {
                CpuTypeOption(cpuMlfbOption, panelMlfbOption, controlDeviceTypeOption);
            }
            else
            {
                cpuMlfbOption.Visible = false;
                panelMlfbOption.Visible = false;
            }
        }

        /// <summary>
        /// Keeps only articles whose modules contain RuntimeOptions, resolving the product
        /// application service once per article.
        /// </summary>
        private List<string> GetRuntimeArticles(List<string> allArticles)
        {
            return allArticles.Where(
                    article => ServiceLocator.Current.GetInstance<IProductApplicationService>().GetModules(article).Contains("RuntimeOptions"))
                .ToList();
        }

        /// <summary>
        /// Returns false for every id.
        /// </summary>
        protected override bool IsPrefered(string id)
        {
            return false;
        }

        /// <summary>
        /// Mirrors CpuTypeOption for panels. Members of the Panel group are first narrowed to
        /// RuntimeOptions articles, then to those whose device type ids include the selected panel
        /// type; unlike the CPU list, no ordering is applied.
        /// </summary>
        private void PanelTypeOption(
            UserSelectionConfiguratorOptionalString panelMlfbOption,
            UserSelectionConfiguratorOptionalString cpuMlfbOption,
            UserSelectionConfiguratorOptionalString panelTypeOption)
        {
            panelMlfbOption.Visible = true;
            cpuMlfbOption.Visible = false;
            var panelType = panelTypeOption.Value;
            var groupService = ServiceLocator.Current.GetInstance<IGroupService>();
            var runtimePanels = groupService.GetGroupMembers("Panel").ToList();
            var runTimeArticles = GetRuntimeArticles(runtimePanels);
            var productService = ServiceLocator.Current.GetInstance<IProductService>();
            var availablePanels =
                runTimeArticles.Where(
                    runtimePanel => productService.GetDeviceTypeIdsForArticle(runtimePanel).Contains(panelType));
            SetAvailableValuesAndTrySelectValue(panelMlfbOption, availablePanels);
        }
    }
}
