/*
 * Exposes what can be read from one DC link. This covers its identity, its line, braking,
 * capacitor and control supply modules, and its assigned axes. It also covers supply, voltage,
 * cooling and ambient settings, arrangement limits and layout, 24 V consumer groups and article
 * data, plus the stored state and result of each DC-link check. Values written through the Set,
 * Add and Delete members of IDCLink are mostly read back through the matching getters here. Many
 * getters return nullable types, so callers must handle null.
 */
using Shared.DCLink.DomainServices.Helpers;
using Shared.DCLink.DomainModel.DcLink24V;
using Shared.Common.DomainModel.Commons;
using System.Collections.Immutable;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;
using Shared.DCLink.ApplicationServices.DcLink24V.VS_ValidateDcLink24VGroups;
using Shared.DCLink.ApplicationServices.VS_CalculatePowerData;
using Shared.DCLink.ApplicationServices.VS_CalculateTotalCapacitance;
using Shared.DCLink.ApplicationServices.VS_ValidateDcLinkArrangement;
using Shared.DCLink.ApplicationServices.VS_ValidateDcLinkBrakingResistor;
using Shared.DCLink.ApplicationServices.VS_ValidateDcLinkCapacitance;
using Shared.DCLink.ApplicationServices.VS_ValidateDcLinkPowerSuitability;
using Shared.DCLink.DomainModel;
using Shared.DCLink.DomainModel.Arrangement;

namespace Shared.DCLink.Infrastructure.Adapter.Interfaces;

/// <summary>
/// Read access to a DC link (the group of line, motor, braking and control supply modules sharing one DC bus).
/// Holds the members its callers so far use; the callers of the DC link plug-in add theirs as they are built.
/// </summary>
public interface IReadOnlyDCLink : Shared.Common.Infrastructure.Commons.NewAdapterGeneration.IReadOnlyIdentifiable
{
    string Id { get; }
    string ParentId { get; }
    string Name { get; }
    /// <summary>
    /// Returns the read-only group; IDCLink hides this member with a writable one.
    /// </summary>
    IReadOnlyControlSupplyModuleGroup? GetControlSupplyModuleGroup();
    IEnumerable<string> GetAssignedAxes();
    /// <summary>
    /// Nullable result; CheckLineModuleDeviceExistence takes the same device id and answers with a
    /// bool.
    /// </summary>
    Shared.Converter.Infrastructure.Adapter.Interfaces.LineModule.IReadOnlyLineModule? GetLineModuleById(string deviceId);
    bool CheckLineModuleDeviceExistence(string deviceId);
    Shared.Common.Infrastructure.Commons.ValidationState GetValidationStateForDcLinkPowerSuitability();
    IEnumerable<Shared.Converter.Infrastructure.Adapter.Interfaces.LineModule.ILineModule> GetLineModules();
    Shared.Common.DomainModel.Commons.Enums.AxisDriveType? GetDCLinkType();
    /// <summary>
    /// The three arrangement limits are nullable doubles, set through the SetArrangementMax…
    /// members of IDCLink.
    /// </summary>
    double? GetArrangementMaxWidth();
    double? GetArrangementMaxHeight();
    double? GetArrangementMaxDepth();
    IEnumerable<Shared.Axis.Infrastructure.Adapter.Interfaces.IAxis> GetAxes();
    /// <summary>
    /// Maps a string key to the TerminalAdapterPosition of each terminal adapter.
    /// </summary>
    IReadOnlyDictionary<string, Shared.DCLink.DomainModel.DcLink24V.TerminalAdapterPosition> GetTerminalAdapters();
    List<IBrakingModule> GetBrakingModules();
    IEnumerable<Shared.DCLink.DomainModel.Arrangement.Clearance> GetClearances();
    IEnumerable<ICapacitorModule> GetCapacitorModules();
    string GetProjectPath();
    /// <summary>The product of one line module of this DC link (137's line-module printing reads it); null for any other product type or an unknown line module.</summary>
    Shared.Common.Infrastructure.Commons.ProductAdapter.IReadOnlyProduct? GetProduct(ProductType type, string lineModuleId);
    /// <summary>
    /// The power suitability values are nullable, while GetCalculatedTotalCapacitanceValues always
    /// returns a value type instance or object.
    /// </summary>
    Shared.DCLink.DomainModel.CalculatedPowerValues? GetDcLinkPowerSuitabilityValues();
    Shared.DCLink.DomainModel.CalculatedTotalCapacitanceValues GetCalculatedTotalCapacitanceValues();
    /// <summary>
    /// Maps a string key to a capacitance as double.
    /// </summary>
    Dictionary<string, double> GetDeviceCapacitancesByAxis();
    Shared.Common.DomainModel.Commons.Enums.ValidationResult GetValidationResultForDcLinkPowerSuitability();
    IEnumerable<Shared.Common.DomainModel.Commons.Enums.TypeOfConstruction> GetAssignedAxesConstructions();
    /// <summary>
    /// The VSM and AIM article data come back as arrays of ArticleData from the 24 V part of the DC
    /// link.
    /// </summary>
    Shared.DCLink.DomainModel.DcLink24V.ArticleData[] GetVsmArticleDataFromDcLink24V();
    Shared.DCLink.DomainModel.DcLink24V.ArticleData[] GetAimArticleDataFromDcLink24V();
    IEnumerable<Shared.DCLink.DomainModel.DcLink24V.ConsumerGroup> Get24VConsumerGroups();
    Shared.Common.DomainModel.Commons.Enums.StandardSupplySystem GetDCLinkSupplySystem();
    /// <summary>
    /// Fluctuation, minimum undervoltage, line voltage and DC-link voltage are all nullable.
    /// </summary>
    bool? GetDCLinkFluctuationEnabled();
    double? GetDCLinkCalculatedMinUndervoltage();
    double? GetDCLinkLineVoltage();
    double? GetDCLinkVoltage();
    Shared.Common.DomainModel.Commons.Enums.LineModule GetDCLinkLineModuleType();
    Shared.Converter.DomainModel.Common.Enums.CoolingMethod GetCoolingMethod();
    Shared.Common.DomainModel.Commons.AmbientConditions? GetDCLinkAmbientConditions();
    Shared.Common.DomainModel.Commons.Enums.ProductCertificates? GetDCLinkCertificates();
    string GetDCLinkFrameSize();
    int GetDCLinkLogicalGroup();
    /// <summary>
    /// The arrangement is a read-only list of read-only lists of ArrangementItem.
    /// </summary>
    IReadOnlyList<IReadOnlyList<Shared.DCLink.DomainModel.Arrangement.ArrangementItem>> GetArrangement();

    // Stored states and results of the DC-link checks, read by the DC-link brokers.
    List<AdditionalPower> GetAdditionalPowers();
    IEnumerable<ArrangementOrderData> GetArrangementOrderData();
    List<PowerData>? GetCalculatedPowerData();
    /// <summary>
    /// Common result and state, alongside the plain GetValidationResult and GetValidationState
    /// below.
    /// </summary>
    ValidationResult GetCommonValidationResult();
    ValidationState GetCommonValidationState();
    List<string> GetDCLinkContinuousPowerSelection();
    List<string> GetDCLinkMaxPowerSelection();
    bool? GetMeanBrakingPowerEnabled();
    /// <summary>
    /// Count written by CreateDCLinkBridgesPack on IDCLink.
    /// </summary>
    int GetOrderedDCLinkBridgesPackCount();
    IEnumerable<PowerGroupInfo> GetPowerGroups();
    bool GetShouldConsiderAdditionalPowersCheckStatus();
    bool GetShowPowerComponents();
    IEnumerable<ConnectedAxes> GetValidatedAxes();
    ValidationResult GetValidationResult();
    ValidationResult GetValidationResultForPowerData();
    ValidationState GetValidationState();
    ValidationState GetValidationStateForArrangement();
    ValidationState GetValidationStateForPowerData();
    ValidationState GetValidationStateForTotalCapacitanceCalculation();
    /// <summary>
    /// Read-only broker state manager; IDCLink hides it with the writable one.
    /// </summary>
    Shared.Common.Infrastructure.Commons.NewAdapterGeneration.IReadOnlyBrokerStateManager<ValidateDcLink24VGroupsResult> Validate24VGroups { get; }

    // Read by the DC-link UI backend (power groups, braking resistor, arrangement, 24 V).
    bool ContinuousPowerSelectionExistsForAxis(string axisId);
    IEnumerable<TypeOfConstruction> GetAssignedLineModuleConstructions();
    /// <summary>
    /// Detailed braking resistor and capacitance results are nullable, while
    /// GetValidationResultForArrangement is not.
    /// </summary>
    ValidateDcLinkBrakingResistorResult? GetBrakingResistorValidation();
    List<string> GetDCLinkPowerAxisSelection();
    CalculatedPowerValuesValidation? GetDcLinkPowerSuitabilityValuesValidation();
    bool GetIs24VResetNecessary();
    /// <summary>
    /// These three look up a power group by integer id, the same id IDCLink uses to edit the group.
    /// </summary>
    PowerCalculationMethod GetPowerCalculationMethodByGroupId(int groupId);
    PowerFactors GetPowerFactorsByGroupId(int groupId);
    PowerGroupInfo GetPowerGroupingByGroupId(int groupId);
    /// <summary>
    /// Terminal adapter articles and all articles both come as ArticleWithQuantity entries.
    /// </summary>
    IEnumerable<ArticleWithQuantity> GetTerminalAdapterArticles();
    ValidateDcLinkArrangementResult GetValidationResultForArrangement();
    ValidationState GetValidationStateForBrakingResistor();
    bool MaxPowerSelectionExistsForAxis(string axisId);
    IEnumerable<ArticleWithQuantity> GetArticles();
    ValidateDcLinkCapacitanceResult? GetDcLinkCapacitanceValidation();
    ValidationState GetValidationStateForDcLinkCapacitance();
}
