/*
 * Flags an ET200_SP device that carries a BA-Send module while any module of the ImBasic or
 * ImHighSpeed article groups is plugged in its racks. When() follows the same pattern as the slot
 * position rule: it waits for AllAutoRulesCompletedRule, marks itself done and iterates ET200_SP
 * devices. OnDeviceSelected records the violation and retracts the device and its graph.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;


namespace Cyravex.SelectionTool.Business.Rules.ET200_SP
{
    public class BaSendModuleSupportedImRule : BaseDeviceRuleEt200Sp
    {
        public BaSendModuleSupportedImRule()
        {
            RuleType = "Error";
        }

        private static IEnumerable<string> NonSupportedImModules
        {
            get
            {
                yield return "ImBasic";
                yield return "ImHighSpeed";
            }
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);

            var violation = GetBaSendModuleSupportedImViolation(deviceGraph);

            if (null == violation)
                return;

            ConstraintViolations.Add(violation);
            FactLocator.Retract(device);
            FactLocator.Retract(deviceGraph);
        }

        public RuleConstraintViolation GetBaSendModuleSupportedImViolation(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);
            var baSendModules = device
                .GetPluggedModulesInRacksByArticleGroup("BA-Send", deviceGraph, ProductService)
                .ToList();

            // A device without a BA-Send module is never flagged, whatever interface module it
            // has.
            if (!baSendModules.Any())
                return null;

            // The slot is only used as a gate, because a first BA-Send module without an incoming
            // slot yields no violation.
            var baSendSlot = baSendModules.First().GetSlotIncoming(deviceGraph);

            if (null == baSendSlot)
                return null;

            if (!IsLegalImModule(device, deviceGraph))
                return new RuleConstraintViolation { Object = device, Rule = this };

            return null;
        }

        private bool IsLegalImModule(Device device, ISolutionGraph deviceGraph)
        {
            // The IM counts as legal only when the lookup over both non-supported groups returns
            // no module at all.
            return !device
                .GetPluggedModulesInRacksByArticleGroups(NonSupportedImModules, deviceGraph, ProductService, false)
                .Any();
        }

        public override bool When()
        {
            if (base.When() is false) return false;

            if (IsDone<Auto.AllAutoRulesCompletedRule>() is false) return false;

            MarkAsDone<BaSendModuleSupportedImRule>();

            return IterateDevices(d => "ET200_SP" == d.DeviceTypeId);
        }
    }
}
