using Shared.Common.DomainModel.Commons.Enums;
using Siemens.Sizer.ConfigurationEngineInterface;
using FunctionModule = Shared.Common.DomainModel.Commons.Enums.FunctionModule;
using Shared.CE.DomainModel;
using Shared.CE.DomainModel.TerminalModules;
using Shared.CE.DomainModel.Validation;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.CE.ApplicationServices.VS_AxisFrequencyLimitValidation;
using Shared.DQ.Infrastructure.Adapter.Interfaces;

namespace Shared.CE.Infrastructure.Adapter.Interfaces;

/// <summary>
/// Read access to a control unit: its name, its DRIVE-CLiQ data and the stored cross control unit check.
/// </summary>
public interface IReadonlyControlUnitAdapter : IReadOnlyIdentifiable, IHasArticles
{
    string Name { get; }

    /// <summary>Group path and name of the control unit in the project tree (115's adapter; 158 lists it).</summary>
    string ProjectRepresentationPath { get; }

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

    CoupledDrivesValidationData GetCoupledDrivesValidationData();

    IOrderNumbers GetOrderNumbersForConfiguration();

    IEnumerable<AxisPropertyContainer> GetAxisPropertyContainers();

    ControlUnitType GetControlUnitType();

    /// <summary>
    /// The control units of the group counted by internal id, without this unit.
    /// </summary>
    IDictionary<int, int> CountOtherControlUnitsByInternalIdInGroup();

    IList<FunctionModule> GetFunctionModules(AxisType? axisType, string cncSoftware, IEnumerable<FunctionModule> nonSupportedFunctionModules = null);

    /// <summary>Stored state of the axis control mode check of the unit.</summary>
    ValidationState GetAxisControlModeValidationState();

    /// <summary>Generation of the control unit (100's axis reads it for its assigned unit).</summary>
    ControlUnitGeneration GetControlUnitGeneration();

    // Read by 116's controllers; 115's adapter implements them.
    double? GetUtilization();

    AxisFrequencyLimitValidationResult GetAxisFrequencyLimitValidationResult();

    IEnumerable<TerminalModule> GetSupportedTerminalModules(string cncSoftware);
}

/// <summary>
/// Read and write access to a control unit; it also keeps the configuration page's expander states and names its equipment (115's
/// ControlUnitAdapter has both, 117's configuration and properties pages use them).
/// </summary>
public interface IControlUnitAdapter : IReadonlyControlUnitAdapter, IExpanderStateStoreDevice, IEquipmentInfoProvider
{
    new IDriveCliqAdapter DriveCliq { get; }

    new IBrokerStateManager<CrossControlUnitValidationData> CrossControlUnitValidator { get; }

    // Writes inside a running graph transaction and the axis types the unit supports (115 implements them, 191's control
    // electronics adapter calls them).
    IEnumerable<AxisType> GetSupportedAxisTypes(IEnumerable<AxisType> supportedAxisTypesByMotionControl, string cncSoftware);

    void AssignPropertyContainerInTransaction(Cyravex.Plugin.IGraph graph, IEnumerable<Shared.Common.DomainModel.Commons.PropertyContainer> containers);

    void UnAssignPropertyContainerInTransaction(Cyravex.Plugin.IGraph graph, IEnumerable<string> itemIds);

    void ReassignItemsInTransaction(Cyravex.Plugin.IGraph graph, IEnumerable<string> itemIds, string controlUnitId, AxisType[] supportedAxisTypes, string cncSoftware);

    void UpdateDeviceInTransaction(Cyravex.Plugin.IGraph graph, Shared.Converter.DomainModel.FrequencyConverter.ControlUnitData cuData, IConfiguration config, string cncSoftware);

    void SetUpdatedArticlesInTransaction(Cyravex.Plugin.IGraph graph, Shared.Converter.DomainModel.FrequencyConverter.ControlUnitData cuData, IEnumerable<Shared.Common.DomainModel.Commons.UpdateArticle.UpdatedDeviceArticles> updatedArticles, string cncSoftware);

    // State and results of the control unit's own checks, written by the CE brokers.
    void SaveValidationState(ValidationState validationState);

    // The unit's product (115's ControlUnitAdapter; 190's article data provider asks it for the article image).
    Shared.Common.Infrastructure.Commons.ProductAdapter.IReadOnlyProduct GetProduct();

    void SaveValidationResult(AssignmentValidationData assignmentValidationData, TerminalModuleValidationData terminalModuleValidationData, CoupledDrivesValidationData coupledDrivesValidationData, double? utilization, bool hasConfig, IConfigurationStatus configurationStatus);

    void DeleteValidationResults();

    void DeleteValidationState();

    void SaveSafetyLicenceValidationState(ValidationState validationState);

    void DeleteSafetyLicenceValidationState();

    void SaveSafetyLicenceValidationResult(SafetyLicenceValidationFlags safetyLicenceValidationFlags);

    void DeleteSafetyLicenceValidationResult();

    void SaveAxisFrequencyLimitValidationState(ValidationState validationState);

    void SaveAxisFrequencyLimitValidationResult(AxisFrequencyLimitValidationResult result);

    void DeleteAxisFrequencyLimitValidationResult();

    void DeleteAxisFrequencyLimitValidationState();

    void SaveAxisControlModeValidationState(ValidationState validationState);

    void DeleteAxisControlModeValidationState();

    void SaveAxisControlModeValidationResult(AxisControlModeValidationFlags controlModeValidationFlags);

    void DeleteAxisControlModeValidationResult();

    // Written by 116's controllers; 115's adapter implements them.
    void SetAxisType(string axisId, AxisType axisType, string cncSoftware);

    void ReassignItems(IEnumerable<string> itemIds, string controlUnitId, AxisType[] supportedAxisTypes, string cncSoftware);

    void SaveAxisProperties(Shared.Converter.DomainModel.FrequencyConverter.ControlUnitData controlUnitData, ControlMode controlMode, AxisPropertyContainer propertyContainer, string cncSoftware, IReadOnlyList<Shared.Common.DomainModel.Commons.UpdateArticle.UpdatedDeviceArticles> updatedDeviceArticles);

    void SaveConfiguration(IConfiguration configuration);

    void SaveConfigurationWithoutPrimary(IConfiguration configuration);

    void SaveTerminalModules(IList<TerminalModuleContainer> terminalModules);

    void ChangeControlUnitType(int targetControlUnitId, IEnumerable<AxisType> supportedAxisTypesByMotionControl, string cncSoftware);

    void SetUpdatedArticles(IEnumerable<Shared.Common.DomainModel.Commons.UpdateArticle.UpdatedDeviceArticles> updatedArticles, Shared.Converter.DomainModel.FrequencyConverter.ControlUnitData cuData, string cncSoftware);

    /// <summary>Rebuilds the function modules of an assigned axis inside the caller's graph transaction (115 implements it).</summary>
    void UpdateFunctionModulesInTransaction(Cyravex.Plugin.IGraph graph, string axisId, string cncSoftware);
}
