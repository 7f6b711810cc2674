/*
 * An error rule that applies when the device's plugged CPU is in the Module230V group. In that
 * case, digital modules outside that group may sit only to the right of the leftmost analog
 * module. OnDeviceSelected needs a device, a rack and such a CPU. It then takes the first badly
 * placed module, reports it against the device, and retracts the device and its graph.
 */
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using static Cyravex.Business.SelectionTool.Model.ArticleProperties.Values;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.S7_LOGO8
{
    public class Only230VDigitalModulesAfter230VLogicModuleRule : BaseDeviceRuleS7Logo8
    {
        public Only230VDigitalModulesAfter230VLogicModuleRule()
        {
            RuleType = "Error";
        }

        private IEnumerable<Module> GetIllegallyPlacedModules(ISolutionGraph deviceGraph, Device device)
        {
            var pluggedModules = device.GetArticlesPluggedInRacks<Module>(deviceGraph).ToList();
            var pluggedNon230VDigiModules = GetPluggedNon230VDigiModules(pluggedModules);

            // The result is evaluated lazily, so slot lookups run only when the caller enumerates
            // it.
            return GetNon230VDigiModulesWithNoLeftAnalogModule(deviceGraph, pluggedModules, pluggedNon230VDigiModules);
        }

        private IEnumerable<Module> GetNon230VDigiModulesWithNoLeftAnalogModule(ISolutionGraph deviceGraph,
                                                                                     List<Module> pluggedModules, IEnumerable<Module> pluggedNon230VDigiModules)
        {
            // Despite the name, this collects modules whose group names include any of
            // ArticleGroup.AnalogModules.
            var inputOutputModules = pluggedModules
                                     .Where(module =>
                                                ProductService.GetArticleGroupNames(module.Mlfb)
                                                              .Any(group => ArticleGroup.AnalogModules.Contains(group))
                                           )
                                     .ToList();

            if (!inputOutputModules.Any())
            {
                // With no analog module, every non-230V digital module counts as badly placed.
                return pluggedNon230VDigiModules;
            }

            var inputOutputSlots = inputOutputModules.Select(module => module.GetSlotIncoming(deviceGraph));
            // The list was checked to be non-empty just above, so Min has at least one position to
            // compare.
            var leftMostAnalogModuleSlotPosition = inputOutputSlots.Min(slot => slot.SlotPositionInRack);

            // The comparison is "at or left of". For example, with the leftmost analog module at
            // position 5, a 24V digital module at 3 or 5 is reported and one at 6 is allowed.
            return pluggedNon230VDigiModules
                .Where(module => module.GetSlotIncoming(deviceGraph).SlotPositionInRack <= leftMostAnalogModuleSlotPosition);
        }

        private IEnumerable<Module> GetPluggedNon230VDigiModules(IEnumerable<Module> pluggedModules)
        {
            // A module qualifies if it is not in Module230V and at least one of its group names
            // appears in ArticleGroup.DigitalModules.
            return pluggedModules.Where(module => !ProductService.IsMemberOfArticleGroup(module.Mlfb, nameof(ArticleGroup.Module230V)))
                                 .Where(module =>
                                            ProductService.GetArticleGroupNames(module.Mlfb)
                                                          .Any(group => ArticleGroup.DigitalModules.Contains(group))
                                       );
        }

        private bool Has230VLogicModule(ISolutionGraph deviceGraph, Device device)
        {
            // This is true when at least one plugged module of the CPU group is also in
            // Module230V.
            return SolutionProductHelper.GetPluggedModulesInRacksByArticleGroup(device, ArticleGroup.CPU, deviceGraph, ProductService).ToList()
                                        .Any(mod => ProductService.IsMemberOfArticleGroup(mod.Mlfb, nameof(ArticleGroup.Module230V)));
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);
            if (null == device)
            {
                return;
            }

            var rack = deviceGraph.GetRacks(device).FirstOrDefault();
            if (null == rack)
            {
                // The rack itself is not used afterwards; a device without one is simply not
                // checked.
                return;
            }

            if (!Has230VLogicModule(deviceGraph, device))
            {
                return;
            }

            // Only the first offending module is reported, even when several are placed wrongly.
            var illegallyPlacedModule = GetIllegallyPlacedModules(deviceGraph, device).FirstOrDefault();

            if (null != illegallyPlacedModule)
            {
                ConstraintViolations.Add(new RuleConstraintViolation
                {
                    Parent = device,
                    Object = illegallyPlacedModule,
                    Rule = this,
                    InvolvedObjects = new object[] { illegallyPlacedModule },
                });
                FactLocator.Retract(device);
                FactLocator.Retract(deviceGraph);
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
    }
}
