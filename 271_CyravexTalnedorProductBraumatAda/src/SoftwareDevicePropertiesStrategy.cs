/*
 * Device-properties strategy for software devices: prices are always displayed and no main article
 * is reported.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.ProjectDeviceProperties.Model.Strategies;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Talnedor.Product.Braumat.Adapter
{
    internal class SoftwareDevicePropertiesStrategy : DevicePropertiesStrategy
    {
        public override bool DisplayPrices(ISolutionGraph graph, Device device)
        {
            return true;
        }

        public override Article? GetMainArticle(ISolutionGraph graph, Device device)
        {
            return null;
        }

        public override bool IsSuitableFor(Device device)
        {
            // The device type id is compared to the string form of SoftwareDevice with invariant
            // culture, ignoring case.
            return device.DeviceTypeId.Equals(BraumatDeviceTypeIds.SoftwareDevice.ToString(), System.StringComparison.InvariantCultureIgnoreCase);
        }
    }
}
