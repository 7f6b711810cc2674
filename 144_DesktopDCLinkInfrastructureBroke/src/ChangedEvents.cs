// Notification codes that the DC-link brokers register for, under the names their callers use (missing from the first commit).
namespace Desktop.DCLink.Infrastructure.Broker;

// Each value is the code that this tree's devices raise for the change (143 DcLinkNotifications,
// 214, 221 SZDomainNotifications, 288 NotificationIds, and the ids the sibling brokers register).

/// <summary>Project-group codes.</summary>
public enum ProjectChangedEvents
{
    /// <summary>DC links created or removed (existence entries on the project group).</summary>
    DCLINKS = 15013,
}

/// <summary>Codes raised on a DC link.</summary>
public enum DcLinkDataChangedEvents
{
    DCLINK_ASSIGN_AXIS_FROM_DCLINKS = 80001, // DcLinkNotifications.DCLinkAssignmentChanged
    DCLINK_ASSIGN_AXIS_TO_DCLINKS = 80001,
    DCLINK_COMBOSTATE_CHANGED = 80001,
    DCLINK_OPERATING_HOURS_CHANGED = 80025, // DcLinkNotifications.PowerFactorsChanged
    DCLINK_MECHANICAL_SYSTEM_CHANGED = 80010, // DcLinkNotifications.PowerCalculationMethodChanged
    DCLINK_CAPACITORS_GROUP_CHANGED = 80039, // DcLinkNotifications.NumberOfCapacitorModulesChanged
    DCLINK_CAPACITORS_COMPOSITION_CHANGED = 80039,
}

/// <summary>Codes raised on an axis.</summary>
public enum AxisDataChangedEvents
{
    AXIS_LOAD_DISTRIBUTION_CHANGED = 60600, // NotificationIds.AXIS_LOAD_DISTRIBUTION_PARAMETER_CHANGED (gantry, main/sub)
    AXIS_GANTRY_FACTOR_CHANGED = 60600,
    AXIS_DUTY_CYCLE_SELECTED = 60001, // NotificationIds.LOAD_GROUP_LOAD_CYCLE_AVAILABILITY_CHANGED
    AXIS_DUTY_CYCLE_REDUCTION_CHANGED = 60001,
    AXIS_DUTY_CYCLE_REDUCTION_CHANGED_UPDATED = 60001,
    AXIS_DETAILED_OPERATING_CONDITIONS_CHANGED = 60001,
    AXIS_REGENERATION_OPERATING_HOURS_CHANGED = 60001,
    AXIS_MOTIONLESS_OPERATING_HOURS_CHANGED = 60001,
}

/// <summary>Codes raised on a converter.</summary>
public enum ConverterDataChangedEvents
{
    CONVERTER_OVERLOAD_DIMENSIONING_SELECTION_CHANGED = 40006, // on/off of the dimensioning settings
}

/// <summary>Codes raised on a motor.</summary>
public enum MotorDataChangedEvents
{
    MOTOR_CHOKE_CONNECTIONS = 30008,
    MOTOR_CHOKE_DATA_CHANGED = 30008,
}

/// <summary>Codes raised on a line module.</summary>
public enum LineModuleDataChangedEvents
{
    LINE_MODULE_CONNECTED = 40009,
    LINE_MODULE_DISCONNECTED = 40009,
}

/// <summary>Codes by the kind of object they are raised on.</summary>
public static class DomainObjectType
{
    public static class DCLink
    {
        /// <summary>DC links created or removed (existence entries on the project group).</summary>
        public const int ConverterChange = (int)ProjectChangedEvents.DCLINKS;
        public const int InRelevantAxes = 80001; // DcLinkNotifications.DCLinkAssignmentChanged
        public const int VoltageLevelValuesChange = 80003; // DcLinkNotifications.DCLinkValidationResultChanged
        public const int TotalCapacitanceValuesChange = 80009; // DcLinkNotifications.CalculatedTotalCapacitanceValuesChanged
        public const int SpacingSideChange = 80014; // DcLinkNotifications.DCLinkArrangementChanged
        public const int CapacitanceValuesChange = 80039; // DcLinkNotifications.NumberOfCapacitorModulesChanged
    }

    public static class LineModule
    {
        public const int InputVoltageChanged = 40009;
        public const int ConnectedLineVoltageChanged = 40009;
        public const int DcLinkCapacitanceDateChange = 40003; // SZDomainNotifications.Converter_TypeChanged
    }
}
