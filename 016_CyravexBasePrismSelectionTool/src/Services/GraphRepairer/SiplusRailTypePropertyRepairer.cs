/*
 * Moves each device's SiplusExtremeRail.Classification value into the
 * EN50155EnvironmentalTemperatureClass property. The constructor selects, once, the devices where
 * that property exists and is not null. NeedsRepair reports whether any such devices were found.
 * Repair converts each device in that list, so devices changed after construction are not seen.
 */
using Cyravex.Business.SelectionTool.Model;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Base.Prism.SelectionTool.Services.GraphRepairer
{
    // This class renamed "Classification" property to EN50155EnvironmentalTemperatureClass and mapped the values:
    // T1 -> OT1
    // T2 -> OT2
    // T3 -> OT3
    // TX -> OT4
    public class SiplusRailTypePropertyRepairer
    {
        /// <summary>
        /// The values are constants so they can serve as patterns in the switch below.
        /// </summary>
        private struct RailType
        {
            public const string T1 = "T1";
            public const string T2 = "T2";
            public const string T3 = "T3";
            public const string TX = "TX";
        }

        private readonly List<Device> _devicesWithSiplusRailTypeProperty;

        public SiplusRailTypePropertyRepairer(ISolutionGraph graph)
        {
            // A property that is present but holds null is not included.
            _devicesWithSiplusRailTypeProperty = graph.GetDevices().Where(device => device.Properties.TryGetValue("SiplusExtremeRail.Classification", out var property) && property is not null).ToList();
        }

        public bool NeedsRepair()
        {
            return _devicesWithSiplusRailTypeProperty.Count > 0;
        }

        public void Repair()
        {
            foreach (var device in _devicesWithSiplusRailTypeProperty)
            {
                RepairInternal(device);
            }
        }

        private static void RepairInternal(Device device)
        {
            var siplusRailType = device.Properties["SiplusExtremeRail.Classification"].ToString();
            // The new value is written before the old key is removed; e.g. "TX" becomes "OT4", and
            // any unlisted value such as "T4" becomes "NotSpecified".
            var actualEnvironmentalTemperatureClass = MapSiplusRailTypeToEn50155EnvironmentalTemperatureClass(siplusRailType);

            device.Properties["EN50155EnvironmentalTemperatureClass"] = actualEnvironmentalTemperatureClass;
            device.Properties.Remove("SiplusExtremeRail.Classification");
        }

        private static string MapSiplusRailTypeToEn50155EnvironmentalTemperatureClass(string railType)
        {
            return railType switch
            {
                RailType.T1 => "OT1",
                RailType.T2 => "OT2",
                RailType.T3 => "OT3",
                RailType.TX => "OT4",
                _ => "NotSpecified"
            };
        }
    }
}
