using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.S7_LOGO8
{
    /// <summary>
    /// Checks that no digital 230V module is plugged after an analog module.
    /// </summary>
    /// <contentType>description</contentType>
    /// <message target="context" xml:lang="en">
    /// There are digital 230V modules plugged after an analog module of an LOGO device.
    /// </message>
    public class No230VDigitalModulesAfterAnalogModuleRule : BaseDeviceRuleS7Logo8
    {
        #region Constructors

        /// <summary>
        /// Creates an instance of <see cref="No230VDigitalModulesAfterAnalogModuleRule"/>.
        /// </summary>
        public No230VDigitalModulesAfterAnalogModuleRule()
        {
            // Rated Error; both device and graph are retracted when it fires.
            RuleType = RuleTypes.Error;
        }
        #endregion

        /// <summary>
        /// A module counts as analog when any of its article groups is in the configured
        /// AnalogModules list.
        /// </summary>
        private IEnumerable<Module> GetAnalogModules(IEnumerable<Module> pluggedModules)
        {
            return pluggedModules.Where(module => ProductService.GetArticleGroupNames(module.Mlfb)
                .Any(group => ArticleProperties.Values.ArticleGroup.AnalogModules.Contains(group)
                ));
        }

        /// <summary>
        /// Executes any time a device for has been added to the solution graph.
        /// </summary>
        /// <param name="deviceGraph">A device with its best suited rack.</param>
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
                return;
            }

            var pluggedModules = device.GetArticlesPluggedInRacks<Module>(deviceGraph).ToList();

            var analogModules = GetAnalogModules(pluggedModules).ToList();
            // Without analog modules there is no boundary to test against, and Min below would
            // throw on an empty sequence.
            if (!analogModules.Any())
            {
                return;
            }

            // Only the leftmost analog module matters, so any digital module to its right is
            // counted as after it.
            var leftmostAnalogModulePosition = GetPositionOfLeftmostAnalogModule(deviceGraph, analogModules);

            // Strictly greater positions, so a module in the same slot position is not counted.
            var digitalModulesAfterAnalogModule = GetDigitalModulesAfterSlotPosition(deviceGraph, pluggedModules, leftmostAnalogModulePosition).ToList();

            if (!digitalModulesAfterAnalogModule.Any())
            {
                return;
            }

            // Only digital modules in the "Module230V" group offend; for example, a 24V digital
            // module after an analog one passes.
            var firstOffendingModule = Get230VModules(digitalModulesAfterAnalogModule).FirstOrDefault();
            if (null != firstOffendingModule)
            {
                ConstraintViolations.Add(new RuleConstraintViolation
                {
                    Parent = device,
                    Object = firstOffendingModule,
                    Rule = this,
                    InvolvedObjects = new object[] { firstOffendingModule }
                });
                FactLocator.Retract(device);
                FactLocator.Retract(deviceGraph);
            }
        }

        private IEnumerable<Module> Get230VModules(IEnumerable<Module> modules)
        {
            return modules.Where(module => ProductService.IsMemberOfArticleGroup(module.Mlfb, "Module230V"));
        }

        private int GetPositionOfLeftmostAnalogModule(ISolutionGraph deviceGraph, IEnumerable<Module> analogModules)
        {
            return analogModules.Select(module => module.GetSlotIncoming(deviceGraph))
                .Min(slot => slot.SlotPositionInRack);
        }

        private IEnumerable<Module> GetDigitalModulesAfterSlotPosition(ISolutionGraph deviceGraph, IEnumerable<Module> pluggedModules, int slotPosition)
        {
            var digitalModules = pluggedModules.Where(module => ProductService.GetArticleGroupNames(module.Mlfb)
                .Any(group => ArticleProperties.Values.ArticleGroup.DigitalModules.Contains(group)
                )).ToList();

            // Early return with an empty sequence; the result is lazy and evaluated by ToList in
            // the caller.
            if (!digitalModules.Any())
            {
                return Enumerable.Empty<Module>();
            }

            // Compares SlotPositionInRack, so positions from different racks are compared as if
            // they were one rack.
            return digitalModules.Where(module => module.GetSlotIncoming(deviceGraph).SlotPositionInRack > slotPosition);
        }
        #region Public methods

        /// <summary>
        /// Returns true if a device of type LOGO is present.
        /// </summary>
        /// <returns>True: device is present; False: device is not present.</returns>
        public override bool When()
        {
            return base.When() && IterateDevices(d => "LOGO8" == d.DeviceTypeId);
        }

        #endregion
    }
}
