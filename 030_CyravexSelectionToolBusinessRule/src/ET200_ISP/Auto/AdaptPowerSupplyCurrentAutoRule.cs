/*
 * Sets the "PowerSupplyCurrent" property on every power supply module plugged in the racks of each
 * ET200_ISP device. OnDeviceSelected stores a [deviceGraph, device] pair per device, and Then
 * reads those pairs back by the same index order. Supplies outside the "PowerSupply230V" article
 * group get a flat 5.0. Supplies inside it get a limit chosen from their "Voltage" property, the
 * device's "InstallationPosition" and its "TemperatureMax".
 */
using System;
using System.Linq;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Graph;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.ET200_ISP.Auto
{
    public class AdaptPowerSupplyCurrentAutoRule : BaseDeviceAutoRule
    {
        private const string Voltage120 = "120";
        private const string Voltage230 = "230";

        public AdaptPowerSupplyCurrentAutoRule()
        {
            RuleType = "Auto";
        }

        /// <summary>
        /// Reads both temperature properties as whole numbers through Convert.ToInt32 and returns
        /// them as (min, max). Only the maximum is read later.
        /// </summary>
        private static Tuple<double, double> GetDeviceTemperatures(IGraphElement device)
        {
            var minimum = device.GetProperty("TemperatureMin");
            var maximum = device.GetProperty("TemperatureMax");
            var min = Convert.ToInt32(minimum);
            var max = Convert.ToInt32(maximum);
            return new Tuple<double, double>(min, max);
        }

        /// <summary>
        /// Horizontal mounting steps the limit down as the maximum temperature rises: up to 50
        /// gives 5.0, 51 to 60 gives 4.0, above 60 gives 3.0. For example, a maximum of 55 gives
        /// 4.0. Vertical mounting gives 3.0 up to 50. Every other case reaches the final 5.0,
        /// including vertical above 50 and an unknown or null position.
        /// </summary>
        private static double GetMaxCurrent120Ps(string installationPostion, Tuple<double, double> minMaxTemperature)
        {
            var max = Convert.ToInt32(minMaxTemperature.Item2);

            switch (installationPostion)
            {
                case "horizontal":
                    if (max <= 50)
                        return 5.0;
                    if (max > 50 && max <= 60)
                        return 4.0;
                    if (max > 60)
                        return 3.0;
                    break;
                case "vertical":
                    if (max <= 50)
                        return 3.0;
                    break;
            }
            return 5.0;
        }

        /// <summary>
        /// Horizontal mounting gives 5.0 up to a maximum of 60 and 4.0 above it. For example, 65
        /// gives 4.0. Vertical mounting and any other position give 5.0.
        /// </summary>
        private static double GetMaxCurrent230Ps(string installationPostion, Tuple<double, double> minMaxTemperature)
        {
            var max = Convert.ToInt32(minMaxTemperature.Item2);

            switch (installationPostion)
            {
                case "horizontal":
                    if (max <= 60)
                        return 5.0;
                    if (max > 60)
                        return 4.0;
                    break;
                case "vertical":
                    return 5.0;
            }
            return 5.0;
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            if (null == deviceGraph)
                return;

            var device = GetDevice(deviceGraph);
            if (null == device)
                return;

            // The element order deviceGraph, then device, must match the indices that Then reads.
            WhenResults.Add(new Cyravex.Rule.RuleConstraint(new object[] { deviceGraph, device }, this));
        }

        private void SetMaxCurrentForAcPowerSupplies(System.Collections.Generic.IEnumerable<Module> powerSupplyModules, IGraphElement device)
        {
            var acPowerSupplies = powerSupplyModules.Where(IsPowerSupply230V);
            if (!acPowerSupplies.Any())
                return;
            // Position and temperatures are read once per device, because every AC supply of that
            // device shares them.
            var installationPosition = device.GetProperty("InstallationPosition") as string;
            var minMaxTemperature = GetDeviceTemperatures(device);
            foreach (var acPowerSupply in acPowerSupplies)
            {
                // A "Voltage" value other than "120" or "230" keeps this 0.0, and that 0.0 is
                // written to the module.
                var maxCurrent = 0.0;
                switch (acPowerSupply.GetProperty("Voltage") as string)
                {
                    case Voltage120:
                        maxCurrent = GetMaxCurrent120Ps(installationPosition, minMaxTemperature);
                        break;
                    case Voltage230:
                        maxCurrent = GetMaxCurrent230Ps(installationPosition, minMaxTemperature);
                        break;
                }
                acPowerSupply.SetProperty("PowerSupplyCurrent", maxCurrent, true);
            }
        }

        private bool IsPowerSupply230V(Module powerSupply)
        {
            return ProductService.IsMemberOfArticleGroup(powerSupply.Mlfb, "PowerSupply230V");
        }

        private void SetMaxCurrentForDcPowerSupplies(System.Collections.Generic.IEnumerable<Module> powerSupplyModules)
        {
            // This is the complement of the AC filter, so each supply module is written by exactly
            // one of the two setters.
            var dcPowerSupplies = powerSupplyModules.Where(powerSupply => !IsPowerSupply230V(powerSupply));
            if (!dcPowerSupplies.Any())
                return;

            foreach (var dcPowerSupply in dcPowerSupplies)
            {
                dcPowerSupply.SetProperty("PowerSupplyCurrent", 5.0, true);
            }
        }

        public override void Then()
        {
            foreach (var result in GetWhenResultObjects<object[]>())
            {
                if (result.Length != 2)
                    continue;
                var deviceGraph = result[0] as ISolutionGraph;
                var device = result[1] as Device;
                // Entries that are not a two-element [ISolutionGraph, Device] pair are skipped.
                if (deviceGraph == null || null == device)
                    continue;
                var powerSupplyModules = SolutionProductHelper.GetPluggedModulesInRacksByArticleGroup(device, "PowerSupply", deviceGraph, ProductService);
                if (!powerSupplyModules.Any())
                    continue;
                SetMaxCurrentForDcPowerSupplies(powerSupplyModules);
                SetMaxCurrentForAcPowerSupplies(powerSupplyModules, device);
            }
        }

        public override bool When()
        {
            return base.When() && IterateDevices(d=> "ET200_ISP" == d.DeviceTypeId);
        }
    }
}
