/*
 * Clears the order flag on one specific module article of "CommunicationProcessorPc" devices, so
 * the module stays in the graph but is no longer ordered. All the work happens in
 * OnDeviceSelected: it finds the module, clears the flag, replaces the device subgraph and records
 * a passed fact. The fact is recorded only when a module was actually changed.
 */
using Cyravex.Business;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules;
using Cyravex.SelectionTool.Business.Rules.IndustrialCommunication.Auto;
using Cyravex.SelectionTool.Business.Rules.IdentificationSystems;
using Cyravex.SelectionTool.Business.Rules.IdentificationSystems.Auto;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Graph;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.Facts;
using Cyravex.SelectionTool.Business.Rules.IndustrialCommunication;
using Cyravex.Business.SelectionTool.Specific.IndustrialCommunication;
using Cyravex.Business.SelectionTool.Specific.IoLink;
using Microsoft.VisualBasic;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.IndustrialCommunication.Auto
{
    /// <summary>
    /// Removes a dummy module of a CommunicationProcessorPc
    /// </summary>
    public class RemoveDummyModuleRule : BaseDeviceAutoRule
    {
        public RemoveDummyModuleRule()
        {
            RuleType = "Auto";
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return IterateDevices(d =>
            {
                return "CommunicationProcessorPc" == d.DeviceTypeId;
            });
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            Device device = GetDevice(deviceGraph);

            // Only module articles are searched; other article kinds of the device are ignored.
            IEnumerable<Module> modules = device.GetArticlesAllWithOrderOnly<Module>(deviceGraph);

            ISolutionGraph? solutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();

            // Only the first module with this exact Mlfb is handled; any further matches stay as
            // they are.
            Module? module = modules.FirstOrDefault(module => module.Mlfb == "TST_0000023");

            if (module == null)
            {
                return;
            }

            // A module already marked as not ordered ends the method early, so neither the graph
            // replacement nor the passed fact happens again.
            if (!module.IsOrder)
            {
                return;
            }

            module.IsOrder = false;
            // The global graph resolved above is passed for the replacement, while the module was
            // found through the per-device graph.
            RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, solutionGraph, FactLocator);
            FactLocator.Insert(new RulePassedFact<RemoveDummyModuleRule>(), this);
        }
    }
}
