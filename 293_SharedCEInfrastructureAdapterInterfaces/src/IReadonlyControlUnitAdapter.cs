using Shared.Common.DomainModel.Commons.Enums;
using Siemens.Sizer.ConfigurationEngineInterface;
using FunctionModule = Shared.Common.DomainModel.Commons.Enums.FunctionModule;
using Shared.CE.DomainModel;
using Shared.CE.DomainModel.TerminalModules;
using Shared.CE.DomainModel.Validation;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.DQ.Infrastructure.Adapter.Interfaces;

namespace Shared.CE.Infrastructure.Adapter.Interfaces;

/// <summary>
/// Read access to a control unit: its name, its DRIVE-CLiQ data and the stored cross control unit check.
/// </summary>
public interface IReadonlyControlUnitAdapter : IReadOnlyIdentifiable
{
    string Name { get; }

    IReadOnlyDriveCliqAdapter DriveCliq { get; }

    IReadOnlyBrokerStateManager<CrossControlUnitValidationData> CrossControlUnitValidator { get; }

    /// <summary>Id of the control electronics group holding the unit (empty without one).</summary>
    string ParentId { get; }

    int GetSelectedControlUnitId();

    AxisPropertyContainer GetAxisProperties(string axisId);

    IEnumerable<LineModulePropertyContainer> GetLineModulePropertyContainers();

    IList<TerminalModuleContainer> GetTerminalModules();

    TerminalModuleValidationData GetTerminalModuleValidationData();

    AssignmentValidationData GetAssignmentValidationData();

    IOrderNumbers GetOrderNumbersForConfiguration();

    IEnumerable<AxisPropertyContainer> GetAxisPropertyContainers();

    ControlUnitType GetControlUnitType();

    /// <summary>
    /// The control units of the group counted by internal id, without this unit.
    /// </summary>
    IDictionary<int, int> CountOtherControlUnitsByInternalIdInGroup();

    IList<FunctionModule> GetFunctionModules(AxisType? axisType, string cncSoftware, IEnumerable<FunctionModule> nonSupportedFunctionModules = null);
}

/// <summary>
/// Read and write access to a control unit.
/// </summary>
public interface IControlUnitAdapter : IReadonlyControlUnitAdapter
{
    new IDriveCliqAdapter DriveCliq { get; }

    new IBrokerStateManager<CrossControlUnitValidationData> CrossControlUnitValidator { get; }
}
