/*
 * Detaches interface-module connections of an ET200_AL device that no longer point at a valid rack
 * slot. OnDeviceSelected walks the connections of the first interface module. It collects each one
 * whose target article is gone from the device graph or sits in a slot other than slot 1 of a
 * central rack or slot 0 of an extension rack. Then removes the collected connections from the
 * global solution graph and replaces the device subgraph.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using static Cyravex.Business.SelectionTool.Model.GraphProperties.Rack;
using static Cyravex.Business.SelectionTool.Model.ArticleProperties.Values;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.ET200Al.Auto
{
    /// <summary>
    /// Removes connections of the interface module whose target no longer exists or is not plugged into the expected slot of a rack.
    /// </summary>
    public class RemoveInterfaceConnectionAutoRule : BaseDeviceAutoRule
    {
        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            if (null == deviceGraph)
                return;

            Device device = GetDevice(deviceGraph);
            if (null == device)
                return;

            Module interfaceModule = device.GetPluggedModulesInRacksByArticleGroup(ArticleGroup.Interfacemodule, deviceGraph, ProductService).FirstOrDefault();
            if (null == interfaceModule)
                return;

            List<Connection> connections = deviceGraph.GetConnections(interfaceModule).ToList();
            List<Connection> toRemove = new List<Connection>();
            foreach (Connection connection in connections)
            {
                // "Central" => connections to slot 1 are kept.
                // "Extension" => connections to slot 0 are kept.
                Article targetArticle = connection.Target as Article;
                if (null != targetArticle)
                {
                    // A target no longer in the device graph is collected without checking its
                    // slot.
                    if (!deviceGraph.ExistsIdentifiable(targetArticle)) { toRemove.Add(connection); continue; }

                    // If the target has no incoming slot, the connection is kept.
                    Slot slot = targetArticle.GetSlotIncoming(deviceGraph);
                    if (null != slot)
                    {
                        // A slot without a rack ends the whole method, so connections collected so
                        // far are dropped and no constraint is added for this device.
                        Rack rack = slot.GetRack(deviceGraph); if (null == rack) return;
                        // For example, a target in slot 0 of a Central rack, or in slot 1 of an
                        // Extension rack, fails both conditions and is removed.
                        if (!((slot.SlotPositionInRack == 1 && rack.RackType == RackType.Central) ||
                          (slot.SlotPositionInRack == 0 && rack.RackType == RackType.Extension)) )
                            toRemove.Add(connection);
                    }
                }
            }
            
            if (toRemove.Any()) 
                WhenResults.Add(new RuleConstraint(new object[]{deviceGraph, device, toRemove}, this));
        }

        public override void Then()
        {
            base.Then();

            ISolutionGraph solutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();
            foreach (object[] parameters in GetWhenResultObjects<object[]>())
            {
                if(parameters.Length == 3)
                {
                    ISolutionGraph deviceGraph = parameters[0] as ISolutionGraph;
                    Device device = parameters[1] as Device;
                    IList<Connection> connections = parameters[2] as IList<Connection>;

                    if (null != deviceGraph && null != device && null != connections)
                    {
                        // All collected connections are removed in one call, and the updated
                        // solution graph is then passed to the subgraph replacement.
                        solutionGraph.Remove(connections.ToArray());

                        RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, solutionGraph, FactLocator);
                    }
                }
            }

            FactLocator.Insert(new RulePassedFact<RemoveInterfaceConnectionAutoRule>(), this);
        }

        public override bool When()
        {
            return base.When() && IterateDevices((d) => "ET200_AL" == d.DeviceTypeId);
        }
    }
}
