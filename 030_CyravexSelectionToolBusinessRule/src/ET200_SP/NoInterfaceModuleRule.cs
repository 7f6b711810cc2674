/*
 * Warns when an ET200_SP device has no interface module plugged into any of its racks, unless
 * motion control is enabled on the device. The interface module check runs first, so the motion
 * analyzer is consulted only for devices that lack one.
 */
namespace Cyravex.SelectionTool.Business.Rules.ET200_SP
{
    using System.Linq;
    using Cyravex.Business.SelectionTool.Model;
    using Cyravex.Business.SelectionTool.Model.Extensions;
    using Cyravex.Business.SelectionTool.Specific.MotionControl;
    using Cyravex.Rule;

    /// <summary>
    /// Represents a rule that determines when a device does not contain an interface module.
    /// </summary>
    public class NoInterfaceModuleRule : BaseDeviceRuleEt200Sp
    {
        /// <summary>
        /// Created once in the constructor and reused for every device this rule instance
        /// evaluates.
        /// </summary>
        private readonly MotionControlDeviceAnalyzer _deviceAnalyzer;

        public NoInterfaceModuleRule()
        {
            this._deviceAnalyzer = new MotionControlDeviceAnalyzer();
            this.RuleType = "Warning";
        }

        /// <inheritdoc />
        protected override void OnDeviceSelected(Device device)
        {
            // A module counts as an interface module when the product service places its Mlfb in
            // the Interfacemodule article group. One match is enough for the device to pass.
            if (device.GetArticlesPluggedInRacks<Module>(this.SolutionGraph)
                      .Where(iM =>
                          this.ProductService.IsMemberOfArticleGroup(iM.Mlfb,
                              "Interfacemodule"))
                      .ToList()
                      .Any())
            {
                return;
            }

            if (this.IsMotionControlActive(device))
            {
                return;
            }

            this.ConstraintViolations.Add(new()
            {
                Object = device,
                Rule = this
            });
        }

        /// <inheritdoc />
        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return this.IterateDevices(d => d.DeviceTypeId == "ET200_SP");
        }

        private bool IsMotionControlActive(Device device)
        {
            // A null device is treated as not motion enabled, so it falls through to the
            // violation.
            return device != null && this._deviceAnalyzer.IsMotionEnabled(device);
        }
    }
}
