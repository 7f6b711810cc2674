/*
 * Flags an Error for an S7_1500 device when any of its racks holds more than one module in the
 * "Cpu" article group. OnDeviceSelected walks the device's racks in order. On the first rack with
 * two or more CPUs it records one violation, takes the device and its graph out of the fact
 * locator, and stops, so a device gets at most one such error.
 */
namespace Cyravex.SelectionTool.Business.Rules.S71500
{
    using System.Linq;
    using Cyravex.Business.SelectionTool.Model;
    using Cyravex.Business.SelectionTool.Model.Extensions;

    public class MoreThanOneCpuSelectedRule : BaseDeviceRuleS71500
    {
        public MoreThanOneCpuSelectedRule()
        {
            this.RuleType = "Error";
        }

        #region Protected Methods

        protected override void OnDeviceSelected(Cyravex.Business.SelectionTool.Model.ISolutionGraph deviceGraph)
        {
            var device = this.GetDevice(deviceGraph);

            var racks = device.GetArticlesUnplugged<Rack>(deviceGraph);

            foreach (var rack in racks)
            {
                // Counts every plugged module whose order number is in the "Cpu" group. Two CPUs
                // give 2 > 1 and trip the rule, while a single CPU passes.
                if (rack.GetPluggedModules(deviceGraph).Count(module=>ProductService.IsMemberOfArticleGroup(module.Mlfb, "Cpu"))>1)
                {
                    ConstraintViolations.Add(new Cyravex.Rule.RuleConstraintViolation
                    {
                        Object= device,
                        Rule = this
                    });

                    FactLocator.Retract(device);
                    FactLocator.Retract(deviceGraph);

                    return;
                }
            }
        }

        public override bool When()
        {
            var when = base.When();
            if (!when) return false;

            return this.IterateDevices(d => "S7_1500" == d.DeviceTypeId);
        }

        #endregion Protected Methods
    }
}
