/*
 * Auto rule that takes the fixed dummy article out of the order list of each OtherDevice device.
 * For every device, OnDeviceSelected clears IsOrder on the device's articles that have that
 * article number and are still ordered. It replaces the device subgraph only when at least one
 * article changed. Then records a RulePassedFact, which the OtherDevices AllAutoRulesCompletedRule
 * waits for.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.OtherDevices.Auto
{
    public class RemoveDummyOtherDeviceArticleFromOrderListAutoRule : BaseDeviceAutoRule
    {
        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            base.OnDeviceSelected(deviceGraph);

            var device = this.GetDevice(deviceGraph);
            if (null == device)
            {
                return;
            }

            var solutionGraph = this.FactLocator.ResolveGlobal<ISolutionGraph>();
            // Without a global solution graph the device is left unchanged.
            if (null == solutionGraph)
            {
                return;
            }

            var articlesWithModRelevantDummyNumber = deviceGraph.GetArticles(device).Where(article => article.Mlfb == "TST_0000028");

            var somethingChanged = false;

            var modRelevantDummyOrderItems = articlesWithModRelevantDummyNumber.Where(dummyArticle => dummyArticle.IsOrder);
            foreach (var modRelevantDummyOrderItem in modRelevantDummyOrderItems)
            {
                modRelevantDummyOrderItem.IsOrder = false;
                somethingChanged = true;
            }

            // A device with no ordered dummy article keeps its subgraph untouched.
            if (somethingChanged)
            {
                RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, solutionGraph, this.FactLocator);
            }
        }

        public override void Then()
        {
            base.Then();

            this.FactLocator.Insert(new RulePassedFact<RemoveDummyOtherDeviceArticleFromOrderListAutoRule>(), this);
        }

        public override bool When()
        {
            // Returns true whether or not the base check passed; devices are iterated only when it
            // did.
            if (base.When())
            {
                IterateDevices(d => d.DeviceTypeId == "OtherDevice");
            }

            return true;
        }
    }
}
