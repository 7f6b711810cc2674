/*
 * Auto rule for ET200_SP_HA devices that makes sure each device has a rack with its slots. A
 * device without racks gets a new rack through the helper; otherwise the slots of each existing
 * rack are completed. The device sub-graph is replaced only when something was created, so an
 * unchanged device is left as it is.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Specific.IoSystems.SpHa;


namespace Cyravex.SelectionTool.Business.Rules.ET200_SP_HA.Auto
{
    /// <summary>
    ///     Creates a rack if none exists, otherwise completes the slots of the existing racks
    /// </summary>
    public class NotExistsRackAutoRule : BaseDeviceRuleEt200SpHa
    {
        public NotExistsRackAutoRule()
        {
            RuleType = "Auto";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            bool change = false;

            Device device = GetDevice(deviceGraph);
            var racks = deviceGraph.GetRacks(device).ToList();
            if (!racks.Any())
            {
                Et200SpHaHelper.CreateRack(ProductService, SolutionGraph, device);
                change = true;
            }
            else
            {
                // Every rack is processed even after one reports a change, and change stays true
                // once any CreateSlots call returns true.
                foreach (Rack rack in racks)
                {
                    if (Et200SpHaHelper.CreateSlots(SolutionGraph, rack))
                    {
                        change = true;
                    }
                }
            }

            if (change)
            {
                RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, SolutionGraph, FactLocator);
            }
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            // The result of IterateDevices is ignored, so once the base conditions hold the rule
            // is marked done and When returns true.
            IterateDevices(d => d.DeviceTypeId == "ET200_SP_HA");

            MarkAsDone<NotExistsRackAutoRule>();
            return true;
        }
    }
}
