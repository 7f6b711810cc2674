/*
 * Limits the inherited double-value repair to device type "IWLAN_DistanceCalculator" and its
 * fields RadiusFresnelZone and FreeSpaceLoss. Each property read builds a new list.
 */
using System.Collections.Generic;
using Cyravex.Base.Repairer;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.SelectionTool.Product.WlanDistanceConfigurator.Helper
{
    public class WlanDistanceConfigurationRepairer : UserSelectionDoubleValueRepairer
    {
        public override List<string> ConfiguratorDeviceTypesToConvert { get => new List<string>(){ "IWLAN_DistanceCalculator" }; }

        public override List<string> FieldsToConvert { get => new List<string>(){ "RadiusFresnelZone", "FreeSpaceLoss" }; }
    }
}
