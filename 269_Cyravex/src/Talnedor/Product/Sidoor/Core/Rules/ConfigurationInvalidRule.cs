/*
 * Error rule that sends the order numbers of the modules plugged into the selected Sidoor device's
 * racks to the injected validator. An invalid combination adds one constraint violation naming the
 * device, then retracts both the device and its graph from the fact locator.
 */
using System;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Talnedor.Product.Sidoor.Core.ConfigurationValidation;

namespace Cyravex.Talnedor.Product.Sidoor.Core.Rules
{
    internal class ConfigurationInvalidRule : BaseDeviceRule
    {
        private readonly ISidoorValidator _validator;

        public ConfigurationInvalidRule(ISidoorValidator validator)
        {
            RuleType = Cyravex.Rule.RuleTypes.Error;
            _validator = validator;
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);

            // Select stays deferred, so the Mlfb values are produced only when the validator
            // enumerates them.
            var mlfbs = device
                .GetArticlesPluggedInRacks<Module>(SolutionGraph)
                .ToList()
                .Select(m => m.Mlfb);
                
            var configIsValid = _validator.IsValidConfiguration(mlfbs);

            if (configIsValid) return;

            ConstraintViolations.Add(
                new()
                {
                    Object = device,
                    Rule = this,
                    InvolvedObjects = [device.Name]
                });

            FactLocator.Retract(device);
            FactLocator.Retract(deviceGraph);
        }

        /// <summary>
        /// Holds only when the base condition holds and IterateDevices is given a predicate
        /// matching DeviceTypeId "Sidoor".
        /// </summary>
        public override bool When() =>
            base.When() && IterateDevices(d => d.DeviceTypeId == "Sidoor");
    }
}
