/*
 * Gives each AsInterface device a rack with slots. OnDeviceSelected stores each device graph as a
 * WhenResult, and Then calls AsInterfaceHelper.CreateRackAndSlots for each stored graph, replacing
 * that device's subgraph only when the call returns true. Afterwards it inserts a RackExistsFact
 * and marks itself done, which PlugArticleInRackAutoRule waits for.
 */
namespace Cyravex.SelectionTool.Business.Rules.AsInterface.Auto
{
    using System;
    using Cyravex.Business.SelectionTool.Specific.AsInterface;
    using Cyravex.Rule;
    using Cyravex.SelectionTool.Business.Rules.Base;
    using Cyravex.Business.SelectionTool.Model;
    using Cyravex.Business.SelectionTool.Model.Extensions;

    public class NotExistsRackAutoRule : BaseDeviceAutoRule
    {
        public override bool When()
        {
            return base.When() && this.IterateDevices(d => "AsInterface" == d.DeviceTypeId);
        }

        public override void Then()
        {
            base.Then();

            foreach (var graph in this.GetWhenResultObjects<ISolutionGraph>())
            {
                var device = this.GetDevice(graph);

                // A false result leaves the device subgraph as it is.
                if (AsInterfaceHelper.CreateRackAndSlots(this.SolutionGraph, device))
                {
                    RuleHelper.ReplaceDeviceSubGraph(graph, device, this, this.SolutionGraph, this.FactLocator);
                }
            }

            // Nach allen dingen, sagen das wir das Rack jetzt haben
            this.FactLocator.Insert(new SelectionTool.Business.Rules.Facts.RackExistsFact(), this);
            // The fact and the done-mark are set after the loop, whether or not any graph created
            // a rack.
            this.MarkAsDone<NotExistsRackAutoRule>();
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            this.WhenResults.Add(new RuleConstraint { Object = deviceGraph, Rule = this });
        }
    }
}
