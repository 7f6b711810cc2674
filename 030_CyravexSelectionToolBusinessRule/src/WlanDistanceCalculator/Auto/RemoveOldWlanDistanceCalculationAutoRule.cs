using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Rule;
using Cyravex.Rule.Fact;

namespace Cyravex.SelectionTool.Business.Rules.WlanDistanceCalculator.Auto
{
    /// <summary>
    /// Rule that removes the old wlan settings from IWLAN_DistanceCalculator devices
    /// </summary>
    public class RemoveOldWlanDistanceCalculationAutoRule : BaseDeviceAutoRule
    {
        public RemoveOldWlanDistanceCalculationAutoRule()
        {
            RuleType = RuleTypes.Auto;
        }

        /// <summary>
        /// Finds the first outgoing association that loops back to the identifiable itself; null if
        /// there is none.
        /// </summary>
        private static IdentifiableAssociation GetSelectionExtension(ISolutionGraph solutionGraph, Identifiable identifiable)
        {
            return solutionGraph.GetOutgoingAssociations(identifiable).FirstOrDefault(association => IsSelectionExtension(identifiable, association));
        }

        private static bool IsSelectionExtension(Cyravex.Business.Model.IBusinessObject businessObject, IdentifiableAssociation edge)
        {
            // Reference comparison: only a self-loop edge counts, not an edge to an equal object.
            return (object)edge.Source == businessObject && (object)edge.Target == businessObject;
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            // The device of the per-device graph passed in, the one When selected.
            var device = GetDevice(deviceGraph);
            // Devices without a self-loop extension are left as they are, and no passed fact is
            // inserted for them.
            if (null == GetSelectionExtension(SolutionGraph, device))
            {
                return;
            }

            // get all accessories that are wlan participants
            IList<Accessory> accessories = SolutionGraph.GetAccessories(device).ToList();

            // if we have accessories
            if (accessories.Any())
            {
                // select the ones that have the "WlanParticipant" property
                IList<Accessory> accessoriesWithProperty = accessories.Where(accessory => null != accessory.GetProperty("WlanParticipant")).ToList();

                // find the old devices
                //Old IWLAN MASTER Value = 1
                //Old IWLAN SLAVE Value = 0
                var oldIwlanMasterDevice = accessoriesWithProperty.SingleOrDefault(accessory => StringToInt(accessory.GetProperty("WlanParticipant") as String) == 1);
                // SingleOrDefault throws if two accessories share the same value. A missing or
                // non-numeric value parses as 0, so it is treated as the old slave.
                var oldIwlanSlaveDevice = accessoriesWithProperty.SingleOrDefault(accessory => StringToInt(accessory.GetProperty("WlanParticipant") as String) == 0);

                if (null != oldIwlanMasterDevice)
                {
                    // remove the accessory (the property)
                    SolutionGraph.Remove(oldIwlanMasterDevice);
                }

                if (null != oldIwlanSlaveDevice)
                {
                    // remove the accessory (the property)
                    SolutionGraph.Remove(oldIwlanSlaveDevice);
                }

                // These properties are removed only when the device has accessories; a device with
                // none keeps them.
                device.RemoveProperty("Country");
                device.RemoveProperty("WlanStandard");
                device.RemoveProperty("WlanChannel");
                device.RemoveProperty("Profinet");
                device.RemoveProperty("ChannelWidth");
                device.RemoveProperty("GuardInterval");
                device.RemoveProperty("AntennaDistance");
            }

            // Inserted even when there were no accessories, so the completion rule can still fire.
            FactLocator.Insert(new RulePassedFact<RemoveOldWlanDistanceCalculationAutoRule>(), this);
        }

        public static int StringToInt(string value)
        {
            // Non-numeric, null or empty input maps to 0, the same as the old slave value.
            if (!Int32.TryParse(value, out int random))
            {
                return 0;
            }

            return Convert.ToInt32(value, CultureInfo.InvariantCulture);
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            // The predicate checks the extension on each iterated device.
            return IterateDevices(d => "IWLAN_DistanceCalculator" == d.DeviceTypeId && null != GetSelectionExtension(SolutionGraph, d));
        }
    }
}
