// Missing from the first commit: one device with configuration control and its option records (OptionHandlingExport builds it).
using System.Collections.Generic;

namespace Cyravex.SelectionTool.Platform.OptionHandling.Model;

/// <summary>
/// Holds one device's fixed description together with a list of option records that callers fill
/// after construction.
/// </summary>
public class OptionHandlingDevice
{
    /// <summary>
    /// Stores every argument unchanged with no checks, so a null device or negative version numbers
    /// are kept as given.
    /// </summary>
    public OptionHandlingDevice(Cyravex.Business.SelectionTool.Model.Device device,
                                int version,
                                int subVersion,
                                bool isCpuDevice,
                                int blockLength,
                                bool hasPowerSupply)
    {
        Device = device;
        Version = version;
        SubVersion = subVersion;
        IsCpuDevice = isCpuDevice;
        BlockLength = blockLength;
        HasPowerSupply = hasPowerSupply;
    }

    public Cyravex.Business.SelectionTool.Model.Device Device { get; }

    public int Version { get; }

    public int SubVersion { get; }

    public bool IsCpuDevice { get; }

    public int BlockLength { get; }

    public bool HasPowerSupply { get; }

    /// <summary>
    /// Only the list reference is fixed; callers add records to it directly.
    /// </summary>
    public List<OptionRecord> Records { get; } = new List<OptionRecord>();

    /// <summary>
    /// Recomputed on each read, so it is 0 until records are added and always matches the list's
    /// size.
    /// </summary>
    public int OptionRecordCount => Records.Count;
}
