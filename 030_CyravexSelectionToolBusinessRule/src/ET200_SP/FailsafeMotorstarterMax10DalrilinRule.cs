/*
 * Reports an error when a motor-starter load group of an ET200_SP device holds more than 10
 * failsafe motor-starter modules and the base unit of its first such module is of type "MS1".
 * Groups are checked in order, and the first violating group ends the check, so a device gets at
 * most one violation. Then() records a passed fact for this rule.
 */
using System.Linq;
using Cyravex.Business.Rules;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.ET200_SP.Attributes;
using Cyravex.SelectionTool.Business.Rules.ET200_SP.Facts;
using Cyravex.SelectionTool.Business.Rules.ET200_SP.Helper;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP
{
    public class FailsafeMotorstarterMax10DalrilinRule : BaseMotorStarterRuleEt200Sp
    {
        /// <summary>
        /// The limit is also passed as the involved object of the violation.
        /// </summary>
        private const int MaxLoadGroupFailsafeMotorStarterModulesCount = 10;

        public FailsafeMotorstarterMax10DalrilinRule()
        {
            RuleType = "Error";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);
            if (null == device)
                return;

            var loadGroups = FactLocator.Resolve<ILoadGroupsEt200SpFact>(this)
                .First(fac => fac.Device == device).LoadGroupsMotorStarter.ToList();
            var failsafeMotorStarterBaseUnitHelper = new FailsafeMotorStarterBaseUnitHelper(ProductService);
            foreach (var drive in loadGroups)
            {
                var modules = drive.Modules.ToList();
                var failsafeMotorStarterModules =
                    failsafeMotorStarterBaseUnitHelper.GetFailsafeMotorStarterModules(modules).ToList();
                if (!failsafeMotorStarterModules.Any())
                    continue;

                // Only the first failsafe module's base unit decides the type check for the whole
                // group.
                var module = failsafeMotorStarterModules.First();
                var baseUnit = failsafeMotorStarterBaseUnitHelper.GetModuleBaseUnit(deviceGraph, module);
                // Groups whose base unit cannot be found, or whose base unit is not "MS1", are
                // skipped without error.
                if (null == baseUnit)
                    continue;
                if (!failsafeMotorStarterBaseUnitHelper.CheckBaseUnitType(baseUnit, "MS1"))
                    continue;

                // The limit itself is allowed: 10 modules pass and 11 raise the violation.
                if (failsafeMotorStarterModules.Count <= MaxLoadGroupFailsafeMotorStarterModulesCount)
                    continue;

                ConstraintViolations.Add(new RuleConstraintViolation
                {
                    Object = device,
                    Rule = this,
                    InvolvedObjects = new object[] {MaxLoadGroupFailsafeMotorStarterModulesCount}
                });
                // Stops after the first violating group, so further groups are not examined.
                return;
            }
        }

        public override void Then()
        {
            base.Then();
            FactLocator.Insert(new RulePassedFact<FailsafeMotorstarterMax10DalrilinRule>(), this);
        }

        public override bool When()
        {
            if (!base.When())
                return false;
            return IterateDevices(d => "ET200_SP" == d.DeviceTypeId);
        }
    }
}
