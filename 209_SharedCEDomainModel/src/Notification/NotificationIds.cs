// Notification codes under the names 116's CE controllers register for (missing from the first commit); each is the code
// that the plug-in types' change-set observers raise for that change, or the next free code of its block where none does.
namespace Shared.CE.DomainModel.Notification;

/// <summary>Codes raised on a control unit id (115's control unit observer).</summary>
public enum ControlUnitNotificationId
{
    /// <summary>A property of the control unit (name, type) changed.</summary>
    DmSeriesChanged = 90102,

    /// <summary>The selected control unit (its type) changed.</summary>
    ControlUnitSelectionChanged = 90105,

    /// <summary>A new axis frequency limit validation result was stored.</summary>
    AxisFrequencyLimitValidationCompleted = 90109,
}

/// <summary>Codes raised on a control electronics group id (115's group observer).</summary>
public enum ControlElectronicsGroupNotificationId
{
    /// <summary>A control unit was added to or removed from the group.</summary>
    ControlUnitListChanged = 90001,
}

/// <summary>Codes raised on a motor module id (140's motor module observer).</summary>
public enum MotorModuleNotificationId
{
    /// <summary>The dimensioning specifications of the motor module changed.</summary>
    AmbientTemperatureChanged = 40006,
}

/// <summary>Codes raised on an axis id.</summary>
public enum AxisNotificationId
{
    /// <summary>The pulse frequency of the axis changed; no observer raises it yet (next free code of the axis block).</summary>
    PulseFrequencyChanged = 20132,
}

/// <summary>Codes raised on the project group id.</summary>
public enum ProjectNotificationId
{
    /// <summary>The project was switched to or from read-only; no observer raises it yet (a free code of the project block).</summary>
    ReadOnlySwitched = 15016,
}
