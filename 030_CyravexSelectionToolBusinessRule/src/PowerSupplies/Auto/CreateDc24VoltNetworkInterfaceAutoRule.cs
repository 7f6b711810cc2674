/*
 * Creates or removes the DC 24 V network interfaces of relevant ordered articles on every
 * power-supply device except SitopSystem. It runs only after ChangeRedundancyModuleAutoRule is
 * done. An article is relevant if it is a power supply, a selectivity module or in the PSU8600
 * extension group. Dc24VoltNetworkInterfaceHelper adjusts each relevant article and reports
 * whether it changed the graph. The device sub-graph is replaced when any call reported a change.
 * The done marker set by Then gates ConnectPowerSupplyWithNetworkAutoRule and
 * AllAutoRulesCompletedRule.
 */
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Collections;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Calculation.Dc24Volt;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.Dc24Volt.Auto;

namespace Cyravex.SelectionTool.Business.Rules.PowerSupplies.Auto
{
    public class CreateDc24VoltNetworkInterfaceAutoRule : BaseDeviceAutoRule
    {
        private bool IsRelevantForRule(Article article)
        {
            // beinhaltet auch die Extension-Module
            if (ProductService.IsMemberOfArticleGroup(article.Mlfb, "SitopPsu8600ExtensionModule"))
            {
                return true;
            }

            return Dc24VoltNetworkHelper.IsPowerSupply(article) ||
                   Dc24VoltNetworkHelper.IsSelectivityModule(article);
        }

        private IEnumerable<Article> GetArticlesToCheck(ISolutionGraph deviceGraph, Device device)
        {
            // Only articles marked for order are checked; unordered ones keep their interfaces as
            // they are.
            return device.GetArticlesAllWithOrderOnly<Article>(deviceGraph).Where(IsRelevantForRule);
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            base.OnDeviceSelected(deviceGraph);
            var device = GetDevice(deviceGraph);
            if (null == device)
            {
                return;
            }

            var articlesToCheck = GetArticlesToCheck(deviceGraph, device);

            var graphChanged = false;
            // Every article is processed; the flag only collects whether any of the calls changed
            // the graph.
            foreach (var article in articlesToCheck)
            {
                if (Dc24VoltNetworkInterfaceHelper.CreateOrRemoveNetworkInterfacesForPowerSupply(ProductService, SolutionGraph, article))
                {
                    graphChanged = true;
                }
            }

            if (graphChanged)
            {
                RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, SolutionGraph, FactLocator);
            }
        }

        public override void Then()
        {
            base.Then();
            MarkAsDone<CreateDc24VoltNetworkInterfaceAutoRule>();
        }

        public override bool When()
        {
            if (!IsDone<ChangeRedundancyModuleAutoRule>())
            {
                return false;
            }

            if (!base.When())
            {
                return false;
            }

            IterateDevices(device =>
                DeviceTypes.PowerSupplies.GetAll().Except("SitopSystem".Yield()).Contains(device.DeviceTypeId));
            return true;
        }
    }
}
