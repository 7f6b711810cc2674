/*
 * Warning rule base for one device type. When passes only if the base check, the subclass's extra
 * conditions and a device of the type given to the constructor all hold. OnDeviceSelected then
 * adds one violation per plugged module that is relevant, needs a base unit and has none, with the
 * device as Parent. Subclasses can narrow this only through IsRelevant and
 * IsFulfillingAdditionalWhenConditions, because When and OnDeviceSelected are sealed.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.Base
{
    public abstract class ElectronicModuleWithoutBaseUnitRuleBase : BaseUnitRuleBase
    {
        private readonly string _forDeviceType;

        protected ElectronicModuleWithoutBaseUnitRuleBase(string forDeviceType)
        {
            _forDeviceType = forDeviceType;
            RuleType = RuleTypes.Warning;
        }

        protected virtual bool IsRelevant(Module module)
        {
            return true;
        }

        protected sealed override void OnDeviceSelected(Device device)
        {
            foreach (var moduleWithoutBaseUnit in ModulesWithoutBaseUnits(device))
                ConstraintViolations.Add(new RuleConstraintViolation { Parent = device, Object = moduleWithoutBaseUnit, Rule = this });
        }

        public sealed override bool When()
        {
            if (!base.When())
                return false;

            if (!IsFulfillingAdditionalWhenConditions())
                return false;

            return IterateDevices(d => _forDeviceType == d.DeviceTypeId);
        }

        protected virtual bool IsFulfillingAdditionalWhenConditions()
        {
            return true;
        }

        private IEnumerable<Module> ModulesWithoutBaseUnits(Device device)
        {
            // IsRelevant filters first, so modules a subclass excludes are never passed to
            // NeedsBaseUnit or HasBaseUnit.
            return device.GetArticlesPluggedInRacks<Module>(SolutionGraph)
                         .Where(IsRelevant)
                         .Where(NeedsBaseUnit)
                         .Where(m => !HasBaseUnit(m));
        }
    }
}
