/*
 * Converts a 24 V device's details into the display model for a named group, wrapping its total
 * and per sub consumer currents as numeric outputs in amperes.
 */
using System.Linq;
using Desktop.Common.Infrastructure.Commons.NumericValue;
using Shared.DCLink.DomainModel.DcLink24V;
using Siemens.Sizer.Significance;
using Siemens.Sizer.UnitHandling.Ids;

namespace Desktop.DCLink.UI.Backend.Models;

public static class DeviceDetailsModelExtensions
{
    public static DeviceDetailsModelFor24V ToDeviceDetailsModel(this DeviceDetails deviceDetails, string groupName)
    {
        // The sub consumer Select is lazy, so the conversion runs each time the sequence is
        // enumerated and reads deviceDetails at that time.
        return new DeviceDetailsModelFor24V
        {
            GroupName = groupName,
            DeviceName = deviceDetails.DeviceName,
            Consumption = new NumericOutputValue(new SZDouble(deviceDetails.Consumption), UnitGroupId.electricCurrent, string.Empty, UnitId.A),
            SubConsumersWithConsumption = deviceDetails.SubConsumersWithConsumption.Select(x => new DeviceDetailsModelFor24V.SubConsumer(x.Item1, new NumericOutputValue(x.Item2, 3L, UnitGroupId.electricCurrent, string.Empty, UnitId.A))),
        };
    }
}
