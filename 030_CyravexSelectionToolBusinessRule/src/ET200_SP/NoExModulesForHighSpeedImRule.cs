namespace Cyravex.SelectionTool.Business.Rules.ET200_SP
{
    using System;
    using System.Linq;
    using Cyravex.Business.SelectionTool.Model;
    using Cyravex.Business.SelectionTool.Model.Extensions;
    using Cyravex.SelectionTool.Business.Calculation;

    /// <summary>
    /// Represents a rule that determines if a device has no ex modules when using a highspeed interface module.
    /// </summary>
    public class NoExModulesForHighSpeedImRule
        : BaseDeviceRuleEt200Sp
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NoExModulesForHighSpeedImRule"/> class.
        /// </summary>
        public NoExModulesForHighSpeedImRule()
        {
            this.RuleType = "Error";
        }

        /// <inheritdoc />
        protected override void OnDeviceSelected(Device device)
        {
            // The base implementation runs before the check so its own per-device handling is
            // kept.
            base.OnDeviceSelected(device);

            if (!this.IsViolatingConstraints(device))
            {
                return;
            }

            this.ConstraintViolations.Add(new()
            {
                Object = device,
                Rule = this,
                InvolvedObjects = new object[] { device.Name, device.DeviceTypeId }
            });

            // Retracting the device ensures that the rule will be reevaluated.
            this.FactLocator.Retract(device);
        }

        /// <summary>
        /// A violation needs both conditions: the device carries ex modules and at least one
        /// plugged module has the high-speed interface module article number.
        /// </summary>
        private bool IsViolatingConstraints(Device device)
        {
            var exModulesHelper = new ExModulesHelper(this.SolutionGraph, this.ProductService);

            // With no plugged modules, All returns true, so the negation makes this false and no
            // violation is raised.
            return exModulesHelper.HasExModules(device)
                   && !device.GetArticlesPluggedInRacks<Module>(this.SolutionGraph)
                            .All(module => module.Mlfb != "6ES7155-6AU00-0DN0");
        }

        /// <inheritdoc />
        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            // Only ET200_SP devices are visited; other device types never reach OnDeviceSelected.
            return this.IterateDevices(d => d.DeviceTypeId == "ET200_SP");
        }
    }
}
