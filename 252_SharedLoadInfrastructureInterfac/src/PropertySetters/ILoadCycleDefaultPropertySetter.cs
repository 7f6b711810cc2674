/*
 * Fills in default stored properties for a device identified by its id string, with one method per
 * kind of load-cycle device or import.
 */
using Shared.Load.Infrastructure.Interfaces.Persistence.DataModels.LoadCycle;

namespace Shared.Load.Infrastructure.Interfaces.PropertySetters;

public interface ILoadCycleDefaultPropertySetter
{
    void SetDefaultPropertiesForConstantLoadDevice(string deviceId);

    /// <summary>
    /// defaultType is nullable, so callers may pass no characteristic type.
    /// </summary>
    void SetDefaultPropertiesForLoadCharacteristicDevice(
        string deviceId, PersistedCharacteristicType? defaultType);

    void SetDefaultPropertiesForLoadCycleDevice(string deviceId);

    void SetDefaultPropertiesForLoadCycleImport(string deviceId);
}
