using Shared.CE.ApplicationServices.VS_ControlElectronicsValidation;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;

namespace Shared.CE.Infrastructure.Adapter.Interfaces;

/// <summary>
/// Read access to a control electronics group (the group holding control units).
/// </summary>
public interface IReadOnlyControlElectronicsGroup : IReadOnlyIdentifiable
{
    string Name { get; }

    /// <summary>The stored control electronics check of the group (CPU limits for the assigned units).</summary>
    IReadOnlyBrokerStateManager<ControlElectronicsValidationResult> ValidateControlElectronics { get; }

    /// <summary>Device id of the group's 24 V control-electronics device (empty without one; 115 implements it).</summary>
    string Ce24VDeviceId { get; }

    /// <summary>Device ids of the control units in the group.</summary>
    IEnumerable<string> GetAllControlUnitDeviceId();

    /// <summary>Object id of the CPU the group is connected to (null without one).</summary>
    string GetAssignedCPUId();

    string GetAssignedCPUOrderNumber();

    /// <summary>Id of the group the control electronics sit in (empty without one).</summary>
    string ParentId { get; }
    IEnumerable<Cyravex.Plugin.IReadOnlyDevice> GetControlUnits();

    /// <summary>The control units of the group counted by type.</summary>
    IDictionary<Shared.Common.DomainModel.Commons.Enums.ControlUnitType, int> CountControlUnitsByType();

    /// <summary>Device id of the first control unit of the group (empty without one; 115 implements it).</summary>
    string GetFirstControlUnitDeviceId();

    /// <summary>The control units of the group counted by their stored internal id (115 implements it).</summary>
    IDictionary<int, int> CountControlUnitsByInternalId();

    /// <summary>CPU series of the assigned CPU for the given CNC software (null without one).</summary>
    int? GetAssignedCPUSeriesId(string cncSoftware);
}

/// <summary>
/// Read and write access to a control electronics group.
/// </summary>
public interface IControlElectronicsGroup : IReadOnlyControlElectronicsGroup
{
    new IBrokerStateManager<ControlElectronicsValidationResult> ValidateControlElectronics { get; }

    // Writes inside a running graph transaction (115 implements them, 191's control electronics adapter calls them).
    void AssignCPUInTransaction(Cyravex.Plugin.IGraph graph, string cpuID, string cpuOrderNumber);

    void SetCpuOrderNumberInTransaction(Cyravex.Plugin.IGraph graph, string cpuOrderNumber);

    void UnassignCPUInTransaction(Cyravex.Plugin.IGraph graph);

    void SetCmcExportIncludeOrderNumbersInTransaction(Cyravex.Plugin.IGraph graph, bool includeOrderNumbers);

    // Read by 158's Create-My-Config export; 115 implements it.
    bool GetCmcExportIncludeOrderNumbersInTransaction();
}
