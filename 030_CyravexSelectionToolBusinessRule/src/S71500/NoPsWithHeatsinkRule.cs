/*
 * Reports an Error when an S7_1500 device's CPU needs a heatsink and slot 1 of the first rack is
 * already occupied. OnDeviceSelected narrows step by step: the first unplugged rack, then the
 * first CPU plugged in any rack, then that CPU's "NeedHeatsink" article property. It returns
 * without a violation as soon as a step finds nothing.
 */
namespace Cyravex.SelectionTool.Business.Rules.S71500
{
    using System.Linq;
    using Cyravex.Business.SelectionTool.Model;
    using Cyravex.Business.SelectionTool.Model.Extensions;

    public class NoPsWithHeatsinkRule : BaseDeviceRuleS71500
    {
        #region Public Constructors

        public NoPsWithHeatsinkRule()
        {
            this.RuleType = "Error";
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
            var rack = device.GetArticlesUnplugged<Rack>(deviceGraph).FirstOrDefault();
            if (rack == null)
                return;

            var cpu = device.GetArticlesPluggedInRacks<Module>(deviceGraph).FirstOrDefault(x => ProductService.IsMemberOfArticleGroup(x.Mlfb, "Cpu"));
            if (cpu == null)
                return;

            // Only when AsBool gives true does the check go on to slot 1; any other result ends
            // it.
            var needHeatsink = ProductService.GetArticlePropertyValue(cpu.Mlfb, "NeedHeatsink");
            if (!needHeatsink.AsBool())
                return;

            // check, if there is already a module at slot 1 pluggedIn
            var slot = rack.GetSlot(1, deviceGraph);
            // Any article at all in slot 1, of whatever group, counts as a clash. The device and
            // graph are not retracted here.
            if (slot.GetArticlesAll(deviceGraph).Any())
            {
                this.ConstraintViolations.Add(new Rule.RuleConstraintViolation
                {
                    Object = device,
                    Rule = this
                });
            }
        }
        #endregion Protected Methods
    }
}
