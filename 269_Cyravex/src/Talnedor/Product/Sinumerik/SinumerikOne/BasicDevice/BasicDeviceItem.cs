/*
 * Holds the capability limits, RAM sizes and default software of one basic device, filled from a
 * JSON resource and looked up by its Mlfb through BasicDeviceTypeHelper. String properties default
 * to empty text instead of null, except Model, which has no default.
 */
using System.Collections.Generic;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.BasicDevice;

public class BasicDeviceItem
{
    public string Mlfb { get; set; } = string.Empty;

    public string Model { get; set; }

    public string Type { get; set; } = string.Empty;

    public int MaximumInterpolationAxes { get; set; }

    public int MaximumMachiningChannels { get; set; }

    public int MaximumModeGroups { get; set; }

    public int MaximumAxesTotal { get; set; }

    public int MaximumPlcAuxiliaryAxes { get; set; }

    public int MaximumPositioningAxes { get; set; }

    public double CncRamStandard { get; set; }

    public double CncRamMax { get; set; }

    public double CncRamExtensionSize { get; set; }

    public int CncRamExtensionMax { get; set; }

    public string CncSoftwareDefault { get; set; } = "";

    public string CncSoftwareExportDefault { get; set; } = "";

    public string CncRamExtensionMlfb { get; set; } = "";

    public double PlcRamStandard { get; set; }

    public double PlcRamMax { get; set; }

    public int MaxAxisMotionControlResources { get; set; }

    public double PlcRamExtensionSize { get; set; }

    public int PlcRamExtensionMax { get; set; }

    public string PlcRamExtensionMlfb { get; set; } = "";

    /// <summary>
    /// Getter-only and created empty, so entries can be added but the dictionary itself cannot be
    /// replaced.
    /// </summary>
    public Dictionary<string, int> MaxValues { get; } = [];
}
