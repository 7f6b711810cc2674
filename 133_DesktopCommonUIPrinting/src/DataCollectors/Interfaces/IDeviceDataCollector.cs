// The collector of a device's report data (DeviceDataCollector implements it; the load and drive collectors extend it).
using Desktop.Common.Infrastructure.Commons.Printing;

namespace Desktop.Common.UI.Printing.DataCollectors.Interfaces;

/// <summary>
/// Collects the general labels, overall state and properties of one device for its report pages.
/// </summary>
public interface IDeviceDataCollector : IBaseDataCollector
{
}
