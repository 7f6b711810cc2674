/*
 * Describes one ordered part of a soft starter feeder: device type, article number, description
 * and order count.
 */
using Cyravex.Plugin;

namespace Siemens.Dalrilin.CPD.Common
{
    public interface ISoftStarterFeederComponent
    {
        DeviceType DeviceType { get; set; }
        string ArticleNumber { get; set; }
        string Description { get; set; }
        int OrderCount { get; set; }
    }
}
