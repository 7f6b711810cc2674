/*
 * For each device graph recorded during selection, this rule plugs an ordered power supply module
 * into the rack's "PS" slot when the plugged modules include analog I/O (AIO) and nothing outside
 * the 230V, AIO, communication and LogoCmr groups. When() limits selection to devices with type id
 * "LOGO8" and calls OnDeviceSelected, which queues each device graph as a constraint. Then() walks
 * those graphs against the global solution graph. After a module is added, the device subgraph is
 * rebuilt through RuleHelper.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using static Cyravex.Business.SelectionTool.Model.ArticleProperties.Values;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.Facts;

namespace Cyravex.SelectionTool.Business.Rules.S7_LOGO8.Auto
{
    public class AddPowerSupplyOn230VCpuRule : BaseDeviceAutoRule
    {
        public AddPowerSupplyOn230VCpuRule()
        {
            RuleType = "Auto";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            WhenResults.Add(new RuleConstraint(deviceGraph, this));
        }

        public override void Then()
        {
            base.Then();
            // Then() cannot proceed without a global solution graph, because the new module is
            // added to it and the device subgraph is replaced in it.
            MarkAsDone<AddPowerSupplyOn230VCpuRule>();

            var solutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();
            if (solutionGraph == null)
            {
                throw new System.NullReferenceException("solutionGraph");
            }

            foreach (var deviceGraph in GetWhenResultObjects<ISolutionGraph>())
            {
                var device = GetDevice(deviceGraph);
                if (null == device)
                {
                    // This is a return, not a continue, so a graph without a device stops the loop
                    // for every remaining graph.
                    return;
                }

                var rack = deviceGraph.GetRacks(device).FirstOrDefault();
                if (null == rack)
                {
                    return;
                }

                var pluggedModules = device.GetArticlesPluggedInRacks<Module>(deviceGraph).ToList();
                var pluggedInputOutputModules = pluggedModules.Where(mod => ProductService.IsMemberOfArticleGroup(mod.Mlfb, ArticleGroup.AIO)).ToList();
                // A module counts as "non-24V" here only if it is in none of the 230V, AIO,
                // CommunicationModule and LogoCmr groups. For example, an AIO module plus a 230V
                // module leaves this list empty, so a supply is added; one extra digital module
                // outside those groups blocks it.
                var allPluggedNon24VModules = pluggedModules.Where(module => !ProductService.IsMemberOfArticleGroup(module.Mlfb, nameof(ArticleGroup.Module230V))).Where(mod24V => !ProductService.IsMemberOfArticleGroup(mod24V.Mlfb, ArticleGroup.AIO)).Where(module => !ProductService.IsMemberOfArticleGroup(module.Mlfb, nameof(ArticleGroup.CommunicationModule))).Where(module => !ProductService.IsMemberOfArticleGroup(module.Mlfb, nameof(ArticleGroup.LogoCmr))).ToList();

                // Both conditions must hold: at least one AIO module, and no module left in the
                // filtered list.
                if (pluggedInputOutputModules.Any() && !allPluggedNon24VModules.Any())
                {
                    AddPowerSupplyModule(solutionGraph, deviceGraph, rack, device);
                }
            }
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return IterateDevices(d => "LOGO8" == d.DeviceTypeId);
        }

        private void AddPowerSupplyModule(ISolutionGraph solutionGraph, ISolutionGraph deviceGraph, Rack rack, Device device)
        {
            var psSlot = rack.GetSlots(solutionGraph).FirstOrDefault(slot => slot.Name == "PS");
            if (null == psSlot)
            {
                // A rack without a slot named "PS" gets no supply, and no subgraph replacement
                // happens.
                return;
            }

            psSlot.Add(GetPowerSupplyModule(), solutionGraph);

            // The replacement runs only after the slot has taken the new module, so the rebuilt
            // subgraph contains it.
            RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, solutionGraph, FactLocator);
        }

        private Module GetPowerSupplyModule()
        {
            var powerSupplyModule = new Module("6EP3330-6SB00-0AY0")
                                    {
                                        IsOrder = true,
                                    };

            // The property holds bool.TrueString ("True") and marks the module as one the rule
            // inserted rather than one the user chose.
            powerSupplyModule.AddProperty("CreatedByAutoRule", bool.TrueString);
            return powerSupplyModule;
        }
    }
}
