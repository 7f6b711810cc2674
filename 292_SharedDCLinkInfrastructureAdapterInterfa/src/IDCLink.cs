/*
 * Extends the read-only DC-link view with write access. The same object hands out writable
 * versions of its control supply module group and its 24 V group broker state. It also assigns and
 * unassigns axes inside a graph transaction, stores or clears the state and result of each DC-link
 * check, and carries user edits to power groups, braking modules, capacitor modules, arrangement,
 * clearances, terminal adapters and 24 V consumer groups. Most Set, Add and Delete members here
 * have a matching getter on IReadOnlyDCLink, so holders of the read-only interface see the data
 * but cannot change it.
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
/// Write access to a DC link; hands out the writable control supply module group.
/// </summary>
public interface IDCLink : IReadOnlyDCLink
{
    /// <summary>
    /// Hides the base member of the same name, so callers holding IDCLink get the writable group
    /// while callers holding IReadOnlyDCLink get the read-only type; either way the result is
    /// nullable.
    /// </summary>
    new IControlSupplyModuleGroup? GetControlSupplyModuleGroup();
    /// <summary>
    /// Takes the axes as property containers plus a string-to-string dictionary of axis pairs,
    /// together with the graph whose transaction the assignment runs in; GetAssignedAxes and
    /// GetAxes are the read-only counterparts.
    /// </summary>
    void AssignAxesInTransaction(Cyravex.Plugin.IGraph graph, IEnumerable<Shared.DCLink.DomainModel.AxisPropertyContainer> axisPropertyContainerList, IReadOnlyDictionary<string, string> axisPairs);
    /// <summary>
    /// Unlike assignment, removal needs only the axis identifiers, not property containers or axis
    /// pairs.
    /// </summary>
    void UnassignAxesInTransaction(Cyravex.Plugin.IGraph graph, IEnumerable<string> axes);

    // States and results of the DC-link checks, written by the DC-link brokers.
    void DeleteCalculatedTotalCapacitanceValues();
    /// <summary>
    /// Each check has separate Delete members for its ValidationResult and its ValidationState, for
    /// example DeleteValidationResultForArrangement and DeleteValidationStateForArrangement.
    /// </summary>
    void DeleteValidationResult();
    void DeleteValidationResultForArrangement();
    void DeleteValidationResultForBrakingResistor();
    void DeleteValidationResultForDcLinkCapacitance();
    void DeleteValidationResultForDcLinkPowerSuitability();
    void DeleteValidationResultForPowerData();
    void DeleteValidationState();
    void DeleteValidationStateForArrangement();
    void DeleteValidationStateForBrakingResistor();
    void DeleteValidationStateForDcLinkCapacitance();
    void DeleteValidationStateForDcLinkPowerSuitability();
    void DeleteValidationStateForPowerData();
    void DeleteValidationStateForTotalCapacitanceCalculation();
    /// <summary>
    /// GetCalculatedPowerData and GetValidationResultForPowerData are the read-only counterparts of
    /// this setter.
    /// </summary>
    void SetCalculatedPowerDataResult(CalculatePowerDataResult result);
    void SetCalculatedTotalCapacitanceValues(CalculateTotalCapacitanceResult calculateTotalCapacitanceResult);
    void SetPowerSuitabilityValidationResult(ValidateDcLinkPowerSuitabilityResult result);
    /// <summary>
    /// The overall result is stored with a list of ConnectedAxes; GetValidatedAxes returns axes on
    /// the read-only side.
    /// </summary>
    void SetValidationResult(ValidationResult validationResult, List<ConnectedAxes> axes);
    /// <summary>
    /// Of the result setters, only this one declares its result parameter nullable.
    /// </summary>
    void SetValidationResultForArrangement(ValidateDcLinkArrangementResult? result);
    /// <summary>
    /// Braking resistor and DC-link capacitance take a plain ValidationResult alongside their
    /// detailed result object; GetBrakingResistorValidation and GetDcLinkCapacitanceValidation read
    /// the detailed objects back as nullable.
    /// </summary>
    void SetValidationResultForBrakingResistor(ValidationResult validationResult, ValidateDcLinkBrakingResistorResult result);
    void SetValidationResultForDcLinkCapacitance(ValidationResult validationResult, ValidateDcLinkCapacitanceResult result);
    void SetValidationState(ValidationState state);
    void SetValidationStateForArrangement(ValidationState state);
    void SetValidationStateForBrakingResistor(ValidationState validationState);
    void SetValidationStateForDcLinkCapacitance(ValidationState validationState);
    void SetValidationStateForDcLinkPowerSuitability(ValidationState validationState);
    void SetValidationStateForPowerData(ValidationState state);
    void SetValidationStateForTotalCapacitanceCalculation(ValidationState validationState);
    /// <summary>
    /// Hides the read-only Validate24VGroups with the writable broker state manager; the 24 V group
    /// check has no Set or Delete members of its own here.
    /// </summary>
    new Shared.Common.Infrastructure.Commons.NewAdapterGeneration.IBrokerStateManager<ValidateDcLink24VGroupsResult> Validate24VGroups { get; }

    // Edits of the DC-link UI backend (power groups and factors, braking modules, arrangement, 24 V groups).
    void AddContinuousPowerToCalculation(string axisId);
    /// <summary>
    /// Continuous power, max power and power axis selections are each switched per axis id by an
    /// Add and a Remove member; ContinuousPowerSelectionExistsForAxis,
    /// MaxPowerSelectionExistsForAxis and the Get…Selection lists answer on the read-only side.
    /// </summary>
    void AddMaxPowerToCalculation(string axisId);
    void AddPowerAxisToCalculation(string axisId);
    void AddPowerGroup();
    /// <summary>
    /// newConsumerGroup may be null; ExchangeTerminalAdapter and DeleteTerminalAdapter address the
    /// same adapter by itemId.
    /// </summary>
    void AddTerminalAdapter(string itemId, TerminalAdapterPosition position, DcLink24VConsumer? newConsumerGroup);
    /// <summary>
    /// moduleDeviceId is optional and defaults to null; RemoveBrakingModule takes a device id.
    /// </summary>
    void CreateBrakingModule(string orderNumber, string moduleId, TypeOfConstruction constructionType, string defaultModuleName, string? moduleDeviceId = null);
    void CreateControlSupplyModule(ICsmTemporaryIdProvider csmTemporaryIdProvider, IEnumerable<ArrangementOrderData> orderData);
    /// <summary>
    /// GetOrderedDCLinkBridgesPackCount reads the count back; RemoveAllDCLinkBridgesPack takes no
    /// count.
    /// </summary>
    void CreateDCLinkBridgesPack(int count);
    void DeleteClearance(string id, IEnumerable<ArrangementOrderData> orderData);
    void DeleteConsumerGroups();
    /// <summary>
    /// The int splitterProductCountModifier travels with the order data here and in
    /// SetArrangementOrderInformation.
    /// </summary>
    void DeleteControlSupplyModule(string id, IEnumerable<ArrangementOrderData> orderData, int splitterProductCountModifier);
    void DeleteTerminalAdapter(string itemId);
    void EditClearance(Clearance clearance);
    void ExchangeTerminalAdapter(string itemId, TerminalAdapterPosition newTaPosition);
    void InsertClearance(Clearance clearance, IEnumerable<ArrangementOrderData> orderData);
    /// <summary>
    /// Power groups are addressed by integer group id, here and in RemovePowerGroup,
    /// SetPowerCalculationMethodForGroup and SetPowerFactorsForGroup, while axes are addressed by
    /// string id.
    /// </summary>
    void MoveAxisBetweenPowerGroups(int targetGroupId, string axisId);
    void RemoveAllDCLinkBridgesPack();
    void RemoveBrakingModule(string deviceId);
    void RemoveContinuousPowerFromCalculation(string axisId);
    void RemoveMaxPowerFromCalculation(string axisId);
    void RemovePowerAxisFromCalculation(string axisId);
    void RemovePowerGroup(int targetGroupId);
    void ResetArrangementConfiguration();
    void SaveEditedConsumerGroups(ImmutableArray<DcLink24VConsumer> consumerGroups);
    /// <summary>
    /// Generated and edited consumer groups are saved through separate members, both as an
    /// immutable array of DcLink24VConsumer.
    /// </summary>
    void SaveGeneratedConsumerGroups(ImmutableArray<DcLink24VConsumer> consumerGroups);
    void SetAdditionalPowers(List<AdditionalPower> additionalPowers);
    /// <summary>
    /// Null is accepted for each arrangement limit, matching the nullable GetArrangementMax…
    /// getters.
    /// </summary>
    void SetArrangementMaxDepth(double? maxDepth);
    void SetArrangementMaxHeight(double? maxHeight);
    void SetArrangementMaxWidth(double? maxWidth);
    void SetArrangementOrderInformation(IEnumerable<ArrangementOrderData> orderData, int splitterProductCountModifier);
    /// <summary>
    /// Takes the number of new capacitor modules together with the order number they use.
    /// </summary>
    void SetCapacitorModules(int numberOfNewCapacitorModules, string orderNumber);
    void SetMeanBrakingPowerEnabled(bool isMeanBrakingPowerChecked);
    void SetPowerCalculationMethodForGroup(int groupId, PowerCalculationMethod powerCalculationMethod);
    void SetPowerFactorsForGroup(int groupId, PowerFactors powerFactors);
    void SetShouldConsiderAdditionalPowersCheckStatus(bool shouldConsiderAdditionalPowers);
    void SetShowPowerComponents(bool showPowerComponents);

    // Adds a line module to the DC link and hands it out (149's DCLink; 190's navigator creates one before opening its page).
    Shared.Converter.Infrastructure.Adapter.Interfaces.LineModule.ILineModule CreateLineModule();
}
