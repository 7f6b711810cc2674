/*
 * Adds an automatic connection from an ET200_AL device's interface module to each rack it does not
 * yet reach. OnDeviceSelected records one constraint per unplugged rack that contains no target of
 * the module's connections. Then unpacks each constraint, builds a connection with the opposite
 * source index and attaches it to a module in that rack before replacing the device subgraph.
 */
using System.Linq;
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using static Cyravex.Business.SelectionTool.Model.ArticleProperties.Values;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.ET200Al.Auto
{
    /// <summary>
    /// Ensures that a second rack is also connected, should only one rack be present and an interface module was selected.
    /// </summary>
    public class ConnectSecondRackAutoRule : BaseDeviceAutoRule
    {
        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            if (null == deviceGraph)
                return;

            Device device = GetDevice(deviceGraph);
            if (null == device)
                return;

            List<Rack> existingRacks = device.GetArticlesUnplugged<Rack>(deviceGraph).ToList();
            if (!existingRacks.Any())
                return;

            Module interfaceModule = device.GetPluggedModulesInRacksByArticleGroup(ArticleGroup.Interfacemodule, deviceGraph, ProductService).FirstOrDefault();
            if (null == interfaceModule)
                return;

            List<Connection> connections = deviceGraph.GetConnections(interfaceModule).ToList();
            // Continues only when the connection count is neither zero nor two, such as a single
            // connection that reaches one of two racks.
            if (!connections.Any() || connections.Count == 2)
                return;

            foreach (Rack existingRack in existingRacks)
            {
                // Finds a connection whose Identifiable target has this rack as parent; if none
                // does, the constraint stores graph, device, rack and interface module in the
                // order Then reads them back.
                Connection checkConnection = connections.Where((item) => item.Target is Identifiable)
                                                        .FirstOrDefault((item) => deviceGraph.GetParent<Rack>(item.Target as Identifiable) == existingRack);

                if (null == checkConnection)
                    WhenResults.Add(new RuleConstraint(new object[] { deviceGraph, device, existingRack, interfaceModule }, this));
            }
        }

        public override void Then()
        {
            base.Then();

            ISolutionGraph solutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();
            foreach (object[] parameters in GetWhenResultObjects<object[]>())
            {
                if (parameters.Length == 4)
                {
                    ISolutionGraph deviceGraph = parameters[0] as ISolutionGraph;
                    Device device = parameters[1] as Device;
                    Rack rack = parameters[2] as Rack;
                    Module interfaceModule = parameters[3] as Module;

                    if (null != deviceGraph && null != device && null != rack && null != interfaceModule)
                    {
                        // Uses the opposite of the first existing connection's SubSourceId: "0"
                        // gives "1", and any other value gives "0".
                        string sourceIndex = deviceGraph.GetConnections(interfaceModule).First().GetStringProperty("SubSourceId") == "0" ? "1" : "0";

                        Connection connection = SolutionFactory.CreateEt200AlConnection(sourceIndex, "0");
                        connection.SetBooleanProperty("AutoGenerate", true);

                        // Takes the lowest-slot module that is not an interface module: with the
                        // interface module in slot 0 and modules in slots 1 and 2, slot 1 is
                        // chosen. A rack without such a module gets no connection and no subgraph
                        // replacement.
                        Module communicateModule = rack.GetPluggedModules(deviceGraph).OrderBy(mod => mod.GetSlotIncoming(deviceGraph).SlotPositionInRack)
                                                           .FirstOrDefault(mod => !ProductService.IsMemberOfArticleGroup(mod.Mlfb, ArticleGroup.Interfacemodule));

                        if (null != communicateModule)
                        {
                            solutionGraph.Add(connection, interfaceModule, communicateModule);

                            RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, solutionGraph, FactLocator);
                        }
                    }
                }
            }

            // Inserted after the loop even when no constraint was applied.
            FactLocator.Insert(new RulePassedFact<ConnectSecondRackAutoRule>(), this);
        }

        public override bool When()
        {
            return base.When() && IterateDevices((d) => "ET200_AL" == d.DeviceTypeId);
        }
    }
}
