/*
 * Adds write operations for control electronics group properties on top of the read-only reader it
 * inherits. The CPU order number is stored as a string and the CMC export flag as a bool, each
 * under a fixed key. The constructor passes the accessor's current store to the base for reads and
 * keeps the same store for writes, so reads and writes go through one object.
 */
using Shared.CE.Infrastructure.Interfaces.ControlElectronicsGroup.Persistence;
using Shared.CE.Infrastructure.Interfaces.Navigators;
using Shared.Common.Infrastructure.Commons.Persistence;

namespace Shared.CE.Infrastructure.ControlElectronicsGroup.Persistence;

public sealed class ControlElectronicsGroupPersistence :
    ReadOnlyControlElectronicsGroupPersistence, IControlElectronicsGroupPersistence
{
    private readonly IPropertyPersistence _propertyPersistence;

    /// <summary>
    /// A null accessor gives null to both the base and this field, so any later read or write call
    /// throws NullReferenceException.
    /// </summary>
    public ControlElectronicsGroupPersistence(IPersistenceAccessor persistenceAccessor)
        : base(persistenceAccessor?.Current) =>
        _propertyPersistence = persistenceAccessor?.Current;

    /// <summary>
    /// Uses the same "CpuOrderNumber" key as SetCpuOrderNumber and the base reader.
    /// </summary>
    public void DeleteCpuOrderNumber(SizerControlElectronicsGroup controlElectronicsGroup) =>
        _propertyPersistence.DeleteString(controlElectronicsGroup, "CpuOrderNumber");

    public void SetCpuOrderNumber(
        SizerControlElectronicsGroup controlElectronicsGroup,
        string cpuOrderNumber) =>
        _propertyPersistence.WriteString(
            controlElectronicsGroup, "CpuOrderNumber", cpuOrderNumber);

    /// <summary>
    /// The base reader falls back to true, so the export is turned off only by explicitly writing
    /// false here.
    /// </summary>
    public void SetCmcExportIncludeOrderNumbers(
        SizerControlElectronicsGroup controlElectronicsGroup,
        bool cmcExportIncludeOrderNumbers) =>
        _propertyPersistence.WriteBool(
            controlElectronicsGroup,
            "CmcExportIncludeOrderNumbers",
            cmcExportIncludeOrderNumbers);
}
