/*
 * Reads control electronics group properties through a read-only property store, using the same
 * fixed keys that the writable subclass writes.
 */
using Shared.CE.Infrastructure.Interfaces.ControlElectronicsGroup.Persistence;
using Shared.CE.Infrastructure.Interfaces.Navigators;
using Shared.Common.Infrastructure.Commons.Persistence;

namespace Shared.CE.Infrastructure.ControlElectronicsGroup.Persistence;

public class ReadOnlyControlElectronicsGroupPersistence : IReadOnlyControlElectronicsGroupPersistence
{
    private readonly IReadOnlyPropertyPersistence _readOnlyPropertyPersistence;

    public ReadOnlyControlElectronicsGroupPersistence(IReadOnlyPropertyPersistence readOnlyPropertyPersistence)
    {
        _readOnlyPropertyPersistence = readOnlyPropertyPersistence;
    }

    public string? GetCpuOrderNumber(SizerControlElectronicsGroup controlElectronicsGroup)
    {
        // `?? default` on a string gives null, so a missing value comes back as null rather than
        // an empty string.
        return _readOnlyPropertyPersistence.ReadString(controlElectronicsGroup, "CpuOrderNumber") ?? default;
    }

    /// <summary>
    /// A missing value (ReadBool gives null) returns true. A stored false returns false.
    /// </summary>
    public bool GetCmcExportIncludeOrderNumbers(SizerControlElectronicsGroup controlElectronicsGroup)
    {
        // Defaults to true.
        return _readOnlyPropertyPersistence.ReadBool(
            controlElectronicsGroup, "CmcExportIncludeOrderNumbers") ?? true;
    }
}
