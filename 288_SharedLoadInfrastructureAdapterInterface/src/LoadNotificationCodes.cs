// Notification codes that 170's load change-set observers raise, by the names they use; tied to the codes the load brokers and controllers register for.
namespace Shared.Load.Infrastructure.Adapter.Interfaces;

/// <summary>Codes raised on load cycle devices and on axes (load distribution).</summary>
public enum ESimNotifications
{
    /// <summary>Sent beside each load data code; the dimensioning controllers listen for it.</summary>
    N_LoadDataMayHaveChanged = 60000,
    N_LoadCycleDataChanged = NotificationIds.LOAD_CYCLE_PARAMETER_CHANGED,
    N_LoadCycleMaxLimitsChanged = 60501,
    N_LoadCycleTableUnitsChanged = 60502,
    N_LoadCycleImportFileNameChanged = 60503,
    N_LoadCharacteristicDataChanged = 60504,
    N_TransmissionHasBeenChanged = 60505,
    N_GantrySelectionChanged = NotificationIds.IsGantrySelected,
    N_NumberOfMotorsChanged = NotificationIds.NumberOfMotors,
    N_MaxLoadDistributionChanged = NotificationIds.MaxLoadDistribution,
    N_MainSubSelectionChanged = NotificationIds.IsMainSub,
    N_LoadDistributionOfMovingLoadChanged = NotificationIds.LoadDistributionOfMovingLoad,
    N_TensionTorqueChanged = NotificationIds.TensionTorque,
    N_LoadDistributionOfAsymmetricPayloadChanged = NotificationIds.LoadDistributionOfAsymmetricPayload,
    N_GroupDriveSelectionChanged = 60609
}

/// <summary>Codes raised on mechanical system devices (the 603xx range).</summary>
public enum CalculationNotificationID
{
    MechanicalData_Selector_HasChanged = 60300,
    MechanicalData_MechParameterSet_HasChanged = NotificationIds.MECHANICAL_SYSTEM_PARAMETER_CHANGED,
    MechanicalData_Unit_HasChanged = 60302,
    MechanicalData_Transmission_HasChanged = NotificationMechanicalSystem.TransmissitionChanged,
    MechanicalData_RadialForceData_HasChanged = NotificationIds.LOAD_RADIAL_FORCE_CHANGED,
    MechanicalData_ValidationResult_HasChanged = 60306,
    MechanicalData_ValidationNotifications = 60307,
    /// <summary>Raised with every parameter or gear change; the mechanical system brokers listen for it.</summary>
    MechanicalData_ValidatedData = 60309
}

/// <summary>Codes raised on an axis when a state of its load group changes (the 607xx range).</summary>
public enum LoadGroupDataChangeFlags
{
    LoadGroupDiscretizationState = 60700,
    LoadGroupElectricalBrakeValidationState = 60701,
    LoadGroupElectricalBrakeValidationResultState = 60702,
    LoadGroupRadialForceCalculationState = 60703,
    LoadGroupLoadCharacteristicValidationState = 60704,
    LoadGroupLoadCharacteristicValidationResultState = 60705,
    LoadGroupLoadCycles4DimensioningValidationResultState = 60706
}
