using Shared.Common.Infrastructure.Commons.ChangeListener;

using System;

namespace Desktop.DCLink.Infrastructure.Adapter;

/// <summary>
/// Contains definitions of notifications about the state of changes of the project's <see cref="DcLinkModel"/>.
/// <br/>Notifications that are registered in <see cref="Notification"/> with Type Int are defined in this class.
/// This led to conflicts whereby guaranteeing uniqueness of notification codes was a manual effort.
/// </summary>
/// <remarks>
/// IMPORTANT: The ints which identify notifications *must be* unique throughout.
/// This is manually maintained here.
/// Overlapping notification ints are reported as errors at runtime in <see cref="Notification"/>.
/// </remarks>
public sealed class DcLinkNotifications
{
    /// <summary>
    /// Notification about the fact that a DCLink's name changed.
    /// </summary>
    public const int DCLinkNameChanged = 80000;

    /// <summary>
    /// Notification about the fact that the configured DCLink's assignment to axes on the DCBus, changed.
    /// </summary>
    public const int DCLinkAssignmentChanged = 80001;

    /// <summary>
    /// Notification about the finished DCLink's common validation.
    /// Namely the information, whether the checks are in progress and, if so, when they are expected to end.
    /// </summary>
    public const int DCLinkValidationStateChanged = 80002;

    /// <summary>
    /// Notification about the finished DCLink's common validation.
    /// Namely the validation result itself (valid/invalid).
    /// </summary>
    public const int DCLinkValidationResultChanged = 80003;

    /// <summary>
    /// Notification about the finished PowerData's validation.
    /// Namely the information, whether the checks are in progress and, if so, when they are expected to end.
    /// </summary>
    public const int PowerDataValidationStateChanged = 80004;

    /// <summary>
    /// Notification about the finished PowerData's validation.
    /// Namely the validation result itself (valid/invalid).
    /// </summary>
    public const int PowerDataValidationResultChanged = 80005;

    /// <summary>
    /// Notification about the finished total capacitance calculation.
    /// Namely the information, whether the calculation is in progress and, if so, when it is expected to end.
    /// </summary>
    public const int TotalCapacitanceCalculationStateChanged = 80008;

    /// <summary>
    /// Notification about the finished total capacitance calculation.
    /// Namely the calculated values itself.
    /// </summary>
    public const int CalculatedTotalCapacitanceValuesChanged = 80009;

    /// <summary>
    /// Notification about the power calculation method is changed.
    /// </summary>
    public const int PowerCalculationMethodChanged = 80010;

    /// <summary>
    /// Notification about the DCLink's values selection change.
    /// </summary>
    public const int DCLinkPowerAxisSelectionChanged = 80011;

    /// <summary>
    /// Notification about the finished validation of the DCLink arrangement
    /// </summary>
    public const int DCLinkArrangementValidationStateChanged = 80012;

    /// <summary>
    /// Notification about the finished validation of the DCLink arrangement
    /// </summary>
    public const int DCLinkArrangementValidationResultChanged = 80013;

    /// <summary>
    /// Notification about the DCLink's arrangement change.
    /// </summary>
    public const int DCLinkArrangementChanged = 80014;

    /// <summary>
    /// Notification about the DCLink's arrangement limits change.
    /// </summary>
    public const int DCLinkArrangementLimitsChanged = 80015;

    /// <summary>
    /// Notification about the DCLink's components order change.
    /// </summary>
    public const int DCLinkArrangementComponentsOrderChanged = 80016;

    /// <summary>
    /// Notification about the DCLink's accessories change.
    /// </summary>
    public const int DcLinkAccessoriesChanged = 80017;

    /// <summary>
    /// Notification about the DCLink's power suitablity validation state change.
    /// </summary>
    public const int DcLinkPowerSuitabilityValidationStateChanged = 80018;

    /// <summary>
    /// Notification about the DCLink's power suitablity validation result change.
    /// </summary>
    public const int DcLinkPowerSuitabilityValidationResultChanged = 80019;

    /// <summary>
    /// Notification about braking module create or removed
    /// </summary>
    public const int BrakingModuleCreatedOrRemoved = 80021;

    /// <summary>
    /// Notification about grid module create or removed
    /// </summary>
    public const int LineModuleCreatedOrRemoved = 80022;

    /// <summary>
    /// Notification about the DCLink's braking resistor validation result change.
    /// </summary>
    public const int BrakingResistorValidationResultChanged = 80023;

    /// <summary>
    /// Notification about the DCLink's braking resistor validation state change.
    /// </summary>
    public const int BrakingResistorValidationStateChanged = 80024;

    /// <summary>
    /// Notification about the power factor continuous duty change.
    /// </summary>
    public const int PowerFactorsChanged = 80025;

    /// <summary>
    /// Notification about the DCLink's additional power change.
    /// </summary>
    public const int AdditionalPowersChanged = 80026;

    /// <summary>
    /// Notification about the power value under consideration change from CalPower to AdditionPower.
    /// </summary>
    public const int ShouldConsiderAdditionalPowersChanged = 80027;

    /// <summary>
    /// Notification about the DCLink's assigned axes cables change.
    /// </summary>
    public const int AssignedAxesCableChanged = 80028;

    /// <summary>
    /// Notification about the power show component should be changed.
    /// </summary>
    public const int ShowPowerComponentsChanged = 80029;

    /// <summary>
    /// Notification about the power grouping changed.
    /// </summary>
    public const int PowerGroupingChanged = 80030;

    /// <summary>
    /// Notification about the project representation path change.
    /// </summary>
    public const int ProjectRepresentationPathChanged = 80031;

    /// <summary>
    /// Notification about the mean power under braking considered change.
    /// </summary>
    public const int MeanBrakingPowerEnabledChanged = 80032;

    /// <summary>
    /// Notification about the finished DCLink's connector group 24V validation.
    /// Namely the information, whether the checks are in progress and, if so, when they are expected to end.
    /// </summary>
    public const int ValidateDcLink24VGroupsStateChanged = 80033;

    /// <summary>
    /// Notification about the finished DCLink's connector group 24V validation.
    /// Namely the validation result itself (valid/invalid).
    /// </summary>
    public const int ValidateDcLink24VGroupsResultChanged = 80034;

    /// <summary>
    /// Notification about the DCLink's terminal adapter ar finishes change.
    /// </summary>
    public const int TerminalAdapersChanged = 80035;

    /// <summary>
    /// Notification when a capacitor storage module is created or removed.
    /// </summary>
    public const int CsmCreatedOrRemoved = 80036;

    /// <summary>
    /// Notification fof capacitor storage module rename.
    /// </summary>
    public const int CsmRenamed = 80037;

    /// <summary>
    /// Notification when a capacitor network is created.
    /// </summary>
    public const int CsmNetworkCreated = 80038;

    /// <summary>
    /// Notification when the average number of capacitor modules changed.
    /// </summary>
    public const int NumberOfCapacitorModulesChanged = 80039;

    /// <summary>
    /// Notification about the DCLink's capacitance validation result change.
    /// </summary>
    public const int DcLinkCapacitanceValidationResultChanged = 80040;

    /// <summary>
    /// Notification about the DCLink's capacitance validation state change.
    /// </summary>
    public const int DcLinkCapacitanceValidationStateChanged = 80041;

    /// <summary>
    /// Notification about the validation about capacitors after calculating the Total Capacitance
    /// </summary>
    public const int DcLinkCapacitanceValidationChanged = 80042;
}
