/*
 * Holds one basic-device entry as loaded by BasicDeviceTypeHelper. Strings and MaxValues start
 * non-null, while Model may stay null, which then adds nothing to GetModelOfMcu's result.
 */
#nullable enable

using System.Collections.Generic;

namespace Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.BasicDevice;

public class BasicDeviceItem
{
    public string Mlfb { get; set; } = string.Empty;
    public string Type { get; set; } = string.Empty;
    public string? Model { get; set; }
    public int MaximumInterpolationAxes { get; set; }
    public bool MountingPositionHorizontal { get; set; }
    public bool MountingPositionVertical { get; set; }
    public Dictionary<string, int> MaxValues { get; set; } = new Dictionary<string, int>();
}
