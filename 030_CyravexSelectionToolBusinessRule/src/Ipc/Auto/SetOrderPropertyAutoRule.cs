/*
 * Keeps the IsOrder flag of each IPC device's first ordered module in line with the device.
 * OnDeviceSelected works out the wanted value and records a SetIpcOrderProperty only when it
 * differs from the current one. Then applies every recorded value, replaces the device subgraph in
 * the global solution graph, and marks the rule done. AllAutoRulesCompletedRule waits for that
 * mark.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.Ipc.Auto.ValueObjects;


namespace Cyravex.SelectionTool.Business.Rules.Ipc.Auto
{
    public class SetOrderPropertyAutoRule : BaseDeviceAutoRule
    {
        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);

            if (null == device)
                return;

            var ipcArticle = device.GetArticlesAllWithOrderOnly<Module>(deviceGraph, false).FirstOrDefault();

            if (null == ipcArticle)
                return;

            var setterValues = new SetIpcOrderProperty
            {
                IpcArticle = ipcArticle,
                DeviceGraph = deviceGraph,
                IpcDevice = device
            };

            // An unordered device forces false. An ordered one yields true only when the module
            // has no IsInvalidIpcConfiguration property, so an ordered device with a flagged
            // module gives false.
            if (!device.IsOrder)
            {
                setterValues.NewIsOrder = false;
            }
            else
            {
                var isInvalidIpcConfiguration = ipcArticle.GetProperty("IsInvalidIpcConfiguration");
                setterValues.NewIsOrder = null == isInvalidIpcConfiguration;
            }

            // Equal values add no constraint, so Then leaves modules that are already in sync, and
            // their graphs, alone.
            if (ipcArticle.IsOrder == setterValues.NewIsOrder)
                return;


            WhenResults.Add(new RuleConstraint
            {
                Object = setterValues,
                Rule = this,
            });
        }


        public override void Then()
        {
            base.Then();

            var solutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();


            foreach (var item in GetWhenResultObjects<SetIpcOrderProperty>())
            {
                item.IpcArticle.IsOrder = item.NewIsOrder;
                // After each module change, the device subgraph is replaced in the global solution
                // graph.
                RuleHelper.ReplaceDeviceSubGraph(item.DeviceGraph, item.IpcDevice, this, solutionGraph, FactLocator);
            }

            this.MarkAsDone<SetOrderPropertyAutoRule>();
        }

        public override bool When()
        {
            return base.When() && IterateDevices(d => ProductService.IsIpcDeviceType(d.DeviceTypeId));
        }
    }
}
