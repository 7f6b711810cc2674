/*
 * Specialises the load-group current check for ET200_SP by deciding which load groups a subclass
 * covers. When needs AllAutoRulesCompletedRule and OneBaseUnitPerModuleRule to be done, and the
 * base conditions to hold, before it filters devices by type. RuleAppliesToLoadGroup picks groups
 * by whether their base unit is a base carrier and compares the result with ApplyToBaseCarrier.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Business.Calculation;
using Cyravex.SelectionTool.Business.Calculation.IoSystems;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.ET200_SP.Auto;
using Cyravex.Shared.Units;


namespace Cyravex.SelectionTool.Business.Rules.ET200_SP
{
    public abstract class BaseLoadGroupCurrentExceededRuleEt200Sp : BaseLoadGroupCurrentExceededRule
    {
        public override bool When()
        {
            if (!IsDone<AllAutoRulesCompletedRule>())
            {
                return false;
            }

            if (!IsDone<OneBaseUnitPerModuleRule>())
            {
                return false;
            }

            if (!base.When())
            {
                return false;
            }

            return IterateDevices(d => "ET200_SP" == d.DeviceTypeId);
        }

        protected override DeviceType GetDeviceType()
        {
            return new DeviceType("ET200_SP", new DeviceFamily("IoSystems"));
        }

        protected override bool RuleAppliesToLoadGroup(Device device, ValueWithUnit loadGroupNumber)
        {
            // The load-group number is one-based, so number 3 skips two groups and takes the
            // third; First throws if the number points past the last group.
            var loadGroup = CalculationServiceEt200Sp.GetLoadGroups(device, SolutionGraph, ProductService)
                .Skip(loadGroupNumber.AsInt() - 1).First();
            return IsBaseCarrier(loadGroup) == ApplyToBaseCarrier;
        }

        public abstract bool ApplyToBaseCarrier { get; }

        private bool IsBaseCarrier(LoadGroupAccessory loadGroup)
        {
            string bu = ProductService.GetArticlePropertyValue(loadGroup.BaseUnit.Mlfb, "BuType")
                .AsString();
            // A base unit counts as a base carrier only when its BuType property is exactly
            // "BaseCarrier".
            return "BaseCarrier" == bu;
        }
    }
}
