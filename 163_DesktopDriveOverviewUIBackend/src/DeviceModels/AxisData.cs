// The axis list that the drive overview controller builds and its view shows; missing from the first commit.
using System.Collections.Generic;

namespace Desktop.DriveOverview.UI.Backend.DeviceModels;

/// <summary>
/// The axes of the drive overview, in display order.
/// </summary>
public class AxisData
{
    public List<AxisModel> AxisList { get; } = new List<AxisModel>();
}
