/*
 * Reports an "Error" for each plugged module that needs a base unit but has none or more than one,
 * on devices of the type id given to the constructor. When limits the rule to those devices.
 * Subclasses can narrow it further through IsFulfillingAdditionalWhenConditions and IsRelevant. On
 * the first offending module, the device and its graph are retracted once. Afterwards a
 * RulePassedFact is inserted, whether or not violations occurred.
 */
using Cyravex.Business.Rules;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.ET200_SP;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.Base
{
    /// <summary>
    /// Base rule for One BaseUnit per module rule
    /// </summary>
    public abstract class BaseOneBaseUnitPerModuleRule : BaseUnitRuleBase, IAcknowledgeableRule
    {
        private readonly string _forDeviceType;

        protected BaseOneBaseUnitPerModuleRule(string forDeviceType)
        {
            _forDeviceType = forDeviceType;
            RuleType = "Error";
        }

        protected sealed override void OnDeviceSelected(Device device)
        {
            var onlyOneMessage = false;
            foreach (var module in ModulesWithMultipleOrNoBaseUnits(device))
            {
                ConstraintViolations.Add(
                    new RuleConstraintViolation
                    {
                        Parent = device,
                        Object = module,
                        Rule = this
                    });

                // The flag makes the retraction below happen only once, while a violation is still
                // added for every offending module.
                if (onlyOneMessage)
                    continue;

                FactLocator.Retract(device);
                RetractDeviceGraph(device);
                onlyOneMessage = true;


            }

            // The passed fact is inserted even when violations were recorded above.
            FactLocator.Insert(new RulePassedFact<OneBaseUnitPerModuleRule>(), this);
        }

        public sealed override bool When()
        {
            if (!base.When()) return false;
            if (!IsFulfillingAdditionalWhenConditions()) return false;

            // Device type ids must match exactly.
            return IterateDevices(d => _forDeviceType == d.DeviceTypeId);
        }

        protected virtual bool IsFulfillingAdditionalWhenConditions()
        {
            return true;
        }

        private IEnumerable<Module> ModulesWithMultipleOrNoBaseUnits(Device device)
        {
            return device.GetArticlesPluggedInRacks<Module>(SolutionGraph)
                         .Where(IsRelevant)
                         .Where(NeedsBaseUnit)
                         .Where(HasMultipleOrNoBaseUnits);
        }

        protected virtual bool IsRelevant(Module module) => true;

        /// <summary>
        /// Zero or two base units gives true (a violation); exactly one gives false.
        /// </summary>
        private bool HasMultipleOrNoBaseUnits(Module module) => GetBaseUnits(module).Count() != 1;
    }
}
