/*
 * Flags as an error each device that is a SizerDriveSystem or has a CreatedBySizer property but
 * sits in a project without SizerDevicesCount. It also retracts that device and its graph from
 * FactLocator.
 */
using Cyravex.Business.Rules;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Rule;
// ReSharper disable ReturnTypeCanBeEnumerable.Global
// ReSharper disable LoopCanBeConvertedToQuery

namespace Cyravex.SelectionTool.Business.Rules.GeneralFinal
{
    public class SizerDevicesOnlyInSizerProjectRule : PureBaseDeviceRule
    {
        public SizerDevicesOnlyInSizerProjectRule()
        {
            this.RuleType = "Error";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            Device device = this.GetDevice(deviceGraph);

            if (device.DeviceTypeId != "SizerDriveSystem" &&
                device.GetProperty("CreatedBySizer") == null)
                return;

            Project project = this.SolutionGraph.GetParent<Project>(device);
            // A project that carries SizerDevicesCount counts as a Sizer project, so its devices
            // pass with no violation and no retraction.
            if (project.GetProperty("SizerDevicesCount") != null)
                return;

            ConstraintViolations.Add(new RuleConstraintViolation { Object = device, Rule = this });

            FactLocator.Retract(device);
            FactLocator.Retract(deviceGraph);
        }

        public override bool When()
        {
            if (!base.When())
                return false;

            // Every device is visited, and When returns whatever IterateDevices returns.
            return this.IterateDevices(d => true);
        }
    }
}
