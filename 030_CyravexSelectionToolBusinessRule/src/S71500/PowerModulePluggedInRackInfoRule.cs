/*
 * Shows an acknowledgeable Info naming an S7_1500 device whose first unplugged rack holds a module
 * of the "Powermodule" article group. OnDeviceSelected returns without a notice when the device or
 * rack is missing or no such module is found. It adds at most one notice per device.
 */
namespace Cyravex.SelectionTool.Business.Rules.S71500
{
    using System.Linq;
    using Cyravex.Business.SelectionTool.Model;
    using Cyravex.Business.SelectionTool.Model.Extensions;
    using Cyravex.Business.Rules;

    public class PowerModulePluggedInRackInfoRule : BaseDeviceRuleS71500, IAcknowledgeableRule
    {
        #region Public Constructors

        public PowerModulePluggedInRackInfoRule()
        {
            this.RuleType = "Info";
        }

        #endregion Public Constructors

        public override bool When()
        {
            var when = base.When();
            if (!when) return false;

            return this.IterateDevices(d => "S7_1500" == d.DeviceTypeId);
        }

        #region Protected Methods

        protected override void OnDeviceSelected(Cyravex.Business.SelectionTool.Model.ISolutionGraph deviceGraph)
        {
            var device = this.GetDevice(deviceGraph);
            if (device == null)
                return;

            // Only the first rack returned is inspected; power modules in further racks of the
            // same device are not looked at.
            var rack = device.GetArticlesUnplugged<Rack>(deviceGraph).FirstOrDefault();
            if (rack == null)
                return;

            var modules = rack.GetPluggedModules(deviceGraph);

            var anyPowerModuleInRack = modules.Any(m => ProductService.IsMemberOfArticleGroup(m.Mlfb, "Powermodule"));
            if (anyPowerModuleInRack)
                this.ConstraintViolations.Add(new Rule.RuleConstraintViolation() { Object = device, Rule = this, InvolvedObjects = new object[] { device.Name } });
        }
        #endregion Protected Methods
    }
}
