/*
 * Wraps a feeder's fuse device and extends the base device properties with its fuse holder. The
 * holder is the first article in the device's fuse-holder accessory container whose AccessoryType
 * property equals FuseHolder. Without a container or a matching holder, the order number stays
 * null and the count is 0. The creator sets the fuse current and operating class after
 * construction.
 */
using Cyravex.Plugin;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CPD.Common.Enums;
using Siemens.Dalrilin.CPD.Common.LoadFeederConfig;
using System.Linq;

namespace Siemens.Dalrilin.CPD.Common.Models
{
    public class FeederFuseDeviceProperties : FeederDeviceProperties, IFeederFuseDeviceProperties
    {
        public string FuseHolderOrderNumber { get; }
        public int FuseHolderArticleOrderCount { get; }
        public ValueWithUnit FuseCurrent { get; set; }
        public string FuseOperatingClass { get; set; }

        public FeederFuseDeviceProperties(IReadOnlyDevice device, IReadOnlyArticle article) : base(device, article)
        {
            var fuseHolderContainer = device.GetArticleContainer(Constants.FuseHolderAccessoryContainerKey);
            var fuseHolder = fuseHolderContainer?.GetArticles()
                .FirstOrDefault(a => a.GetProperty("AccessoryType") == AccessoryType.FuseHolder.ToString());
            FuseHolderOrderNumber = fuseHolder?.Mlfb;
            FuseHolderArticleOrderCount = fuseHolder?.Count ?? 0;
        }

        internal FeederFuseDeviceProperties() { }
    }
}
