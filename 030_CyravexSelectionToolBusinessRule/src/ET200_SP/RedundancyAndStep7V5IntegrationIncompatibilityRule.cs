/*
 * Raises an error for an ET200_SP device that has Redundancy set and
 * IntegrationToEngineeringSystem equal to IntegrationOverStep7V5xNativeOrHsp. The violation
 * carries the localized text of that selection, and the device is then retracted. The checks run
 * in order and return early at the first one that fails.
 */
using Cyravex.Business.SelectionTool;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using Cyravex.Business.Rules;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.SelectionTool.Business.Rules.ET200_SP.Attributes;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP
{
    public class RedundancyAndStep7V5IntegrationIncompatibilityRule : BaseDeviceRuleEt200Sp
    {
        /// <summary>
        /// Text id looked up through TextProvider for the violation's only InvolvedObject; its
        /// suffix matches the selection value compared below.
        /// </summary>
        private const string SelectionTypeId = "IntegrationToEngineeringSystem.IntegrationOverStep7V5xNativeOrHsp";


        public RedundancyAndStep7V5IntegrationIncompatibilityRule()
        {
            RuleType = RuleTypes.Error;
        }


        protected override void OnDeviceSelected(Device device)
        {
            if (device == null)
                return;

            // Check Redundancy
            var redundancy = device.GetProperty("Redundancy");
            if (!redundancy.IsTruthy())
            {
                return;
            }

            // Check selection
            var et200SpSelection = device.GetProperty("IntegrationToEngineeringSystem") as string;
            if (et200SpSelection != "IntegrationOverStep7V5xNativeOrHsp")
            {
                return;
            }

            ConstraintViolations.Add(new RuleConstraintViolation
            {
                Object = device,
                Rule = this,
                InvolvedObjects = new object[]
                {
                    TextProvider.GetText(SelectionTypeId)
                }
            });

            FactLocator.Retract(device);
        }

        public override bool When()
        {
            return base.When()
                   && IterateDevices(d => d.DeviceTypeId == "ET200_SP");
        }
    }
}
