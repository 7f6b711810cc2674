// Notification codes that the converter brokers register for, under the names their callers use (missing from the first commit).
namespace Desktop.Converter.Infrastructure.Broker;

/// <summary>
/// Codes the converter brokers watch. Each value is the code this tree raises for the change: the
/// axis codes of 100's axis change-set observer, the control unit code the converter controllers
/// of 141 watch, the project-group code for DC links created or removed, and the DC link and line
/// module codes below.
/// </summary>
public enum NotificationIds
{
    /// <summary>Raised on the axis when a motor module is created on it or removed from it.</summary>
    MotorCreatedOrRemoved = 20004,

    /// <summary>Raised on the axis when its control unit assignment changes.</summary>
    AxisCuAssigned = 20030,

    /// <summary>Raised on the control unit for any change of its data.</summary>
    CuAllChanged = 90112,

    /// <summary>Existence entries on the project group for DC links created or removed.</summary>
    DCLinkCreatedOrRemoved = 15013,

    // Raised on the DC link (143's DcLinkNotifications, and the codes 141's line module controllers watch on it).
    DCLinkConverterCreatedOrDeleted = 80022, // LineModuleCreatedOrRemoved
    DCLinkSelectedBaseTypeChanged = 80018, // infeed changed
    DCLinkBaseTypeBaySize = 80028, // size configuration changed
    DCLinkNetworkVoltageChanged = 80003, // common validation result (voltages) changed
    DCLinkTcapManuallyChanged = 80009, // CalculatedTotalCapacitanceValuesChanged

    // Raised on the line module.
    ConverterCfgChanged = 40003, // base type data changed
    DCBusLengthChanged = 40005,
    NrOfParallelConnectionsChanged = 40003,
}
