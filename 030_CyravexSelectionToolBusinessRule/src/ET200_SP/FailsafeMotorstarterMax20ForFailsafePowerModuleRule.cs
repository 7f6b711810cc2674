/*
 * Reports an error on an ET200_SP device when
 * FailsafeMotorStarterBaseUnitHelper.HasTooManyModulesInMs2LoadGroup is true for the shared
 * SolutionGraph and the device's load-groups fact. The rule runs only after
 * AllAutoRulesCompletedRule is marked done, and Then() marks this rule done in turn. It uses the
 * Device overload of OnDeviceSelected rather than the graph one.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.ET200_SP.Attributes;
using Cyravex.SelectionTool.Business.Rules.ET200_SP.Auto;
using Cyravex.SelectionTool.Business.Rules.ET200_SP.Facts;
using Cyravex.SelectionTool.Business.Rules.ET200_SP.Helper;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP
{
    /// <summary>
    ///     This rule checks, whether a motorstarter failsafe for a failsafe power module has more failsafe motorstarters than
    ///     limit
    /// </summary>
    [SlotDependency]
    public class FailsafeMotorstarterMax20ForFailsafePowerModuleRule : BaseMotorStarterRuleEt200Sp
    {
        public FailsafeMotorstarterMax20ForFailsafePowerModuleRule()
        {
            RuleType = "Error";
        }

        protected override void OnDeviceSelected(Device device)
        {
            var failsafeMotorStarterBaseUnitHelper = new FailsafeMotorStarterBaseUnitHelper(ProductService);
            // Despite its name, this variable holds the device's load-groups fact. First throws if
            // the fact is missing.
            var violation = FactLocator.Resolve<ILoadGroupsEt200SpFact>(this)
                .First(fac => fac.Device == device);
            if (!failsafeMotorStarterBaseUnitHelper.HasTooManyModulesInMs2LoadGroup(SolutionGraph, violation)) return;
            TriggerViolation(device);
        }

        public override void Then()
        {
            base.Then();
            MarkAsDone<FailsafeMotorstarterMax20ForFailsafePowerModuleRule>();
        }

        private void TriggerViolation(Device device)
        {
            // The number 20 is passed to the violation as its involved object. This class does no
            // counting itself.
            ConstraintViolations.Add(new RuleConstraintViolation
            {
                Object = device,
                Rule = this,
                InvolvedObjects = new object[] {20}
            });
        }

        public override bool When()
        {
            if (!base.When())
                return false;
            // Without the done marker for AllAutoRulesCompletedRule, the rule stays inactive even
            // for ET200_SP devices.
            if (IsDone<AllAutoRulesCompletedRule>())
                return IterateDevices(d => "ET200_SP" == d.DeviceTypeId);
            return false;
        }
    }
}
