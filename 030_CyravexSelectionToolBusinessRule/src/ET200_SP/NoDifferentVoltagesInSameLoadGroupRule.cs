using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Calculation;
using Cyravex.SelectionTool.Business.Calculation.IoSystems;
using Cyravex.Shared.Units;
using Cyravex.Business.SelectionTool.Model.Extensions;
using ArticleExtensions = Cyravex.Business.SelectionTool.Model.Extensions.ArticleExtensions;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP
{
    /// <summary>
    ///  This class provides a rule that checks if only modules with identical voltage are in the same load group.
    /// </summary>
    public class NoDifferentVoltagesInSameLoadGroupRule : BaseDeviceRuleEt200Sp
    {
        public NoDifferentVoltagesInSameLoadGroupRule()
        {
            RuleType = "Error";
        }

        /// <summary>
        /// Marked done before checking, so dependent rules can proceed whether or not a violation
        /// is found.
        /// </summary>
        protected override void OnDeviceSelected(Device device)
        {
            MarkAsDone<NoDifferentVoltagesInSameLoadGroupRule>();

            IEnumerable<LoadGroupAccessory> loadGroups = CalculationServiceEt200Sp.GetLoadGroups(device, SolutionGraph, ProductService);

            foreach (LoadGroupAccessory singleLoadGroup in loadGroups)
            {
                ValueWithUnit voltage = VoltageOf(singleLoadGroup.BaseUnit);
                ValueWithUnit voltageType = VoltageTypeOf(singleLoadGroup.BaseUnit);
                // A load group whose base unit has no voltage type is skipped entirely.
                if (voltageType.IsNull)
                    continue;

                foreach (Module moduleInLoadGroup in singleLoadGroup.Modules)
                {
                    // A module's own base unit defines its voltage when it has one; otherwise the
                    // module's properties are used.
                    Article articleToCheck = VoltageDefiningArticle(moduleInLoadGroup);
                    if (IsAllowedToBeInLoadGroup(articleToCheck, voltage, voltageType))
                        continue;

                    // Stops at the first mismatch: one error per device, then the device graph is
                    // retracted.
                    ConstraintViolations.Add(new RuleConstraintViolation(device, this));
                    RetractDeviceGraph(device);
                    return;
                }
            }
        }

        private Article VoltageDefiningArticle(Module moduleInLoadGroup)
        {
            return (BaseUnit(moduleInLoadGroup) ?? moduleInLoadGroup);
        }

        /// <summary>
        /// Checks whether the article's voltage matches the voltage of the load group.
        /// Unless the article or the load group is AC/DC, the voltage type must match as well.
        /// </summary>
        /// <param name="articleToCheck">The module to be checked</param>
        /// <param name="voltageOfLoadGroup">Base Unit's voltage in the current load group</param>
        /// <param name="voltageTypeOfLoadGroup">Base Unit's voltage type in the current load group</param>
        /// <returns>Whether the module can be in the current load group or not</returns>
        private bool IsAllowedToBeInLoadGroup(Article articleToCheck,
            ValueWithUnit voltageOfLoadGroup,
            ValueWithUnit voltageTypeOfLoadGroup)
        {
            ValueWithUnit voltageOfArticle = VoltageOf(articleToCheck);
            ValueWithUnit voltageTypeOfArticle = VoltageTypeOf(articleToCheck);
            // AC/DC on either side waives the type check; for example an AC/DC 24 V module in a DC
            // 24 V group passes, while an AC 24 V module there fails.
            bool oneIsAcDc = IsAcDc(voltageTypeOfArticle) || IsAcDc(voltageTypeOfLoadGroup);

            bool sameVoltage = voltageOfLoadGroup.Equals(voltageOfArticle);
            bool sameVoltageType = voltageTypeOfLoadGroup.Equals(voltageTypeOfArticle);

            if (oneIsAcDc)
                return sameVoltage;

            return sameVoltage && sameVoltageType;
        }

        private bool IsAcDc(ValueWithUnit voltageType)
        {
            // Compares the whole string form, so only an exact "AC/DC" counts.
            return voltageType.ToString().Equals("AC/DC");
        }

        private Article BaseUnit(Article moduleInDevice)
        {
            // Takes the first base unit accessory; null when the module has none.
            return moduleInDevice
                .GetAccessories(SolutionGraph)
                .Where(IsBaseUnit)
                .FirstOrDefault();
        }

        private bool IsBaseUnit(Article article)
        {
            return ProductService.IsMemberOfArticleGroup(article.Mlfb, "BaseUnit");
        }

        private ValueWithUnit VoltageOf(Article article)
        {
            return ProductService.GetArticlePropertyValue(article.Mlfb, "Voltage");
        }

        private ValueWithUnit VoltageTypeOf(Article article)
        {
            return ProductService.GetArticlePropertyValue(article.Mlfb, "VoltageType");
        }

        public override bool When()
        {
            return base.When() && IterateDevices(d => "ET200_SP" == d.DeviceTypeId);
        }
    }
}
