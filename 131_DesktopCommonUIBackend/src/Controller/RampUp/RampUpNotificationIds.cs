using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Load.Infrastructure.Adapter.Interfaces;

namespace Desktop.Common.UI.Backend.Controller.RampUp;

// Change notification ids the ramp-up controllers register for. Where the change-set observers of
// the plug-ins raise a code for the change, the id carries that code (axis: AxisChangeSetObserver,
// motor: MotorChangeSetObserver, load: NotificationMechanicalSystem, ramp-up input:
// RampUpChangeSetObserver); the remaining ids have codes of their own.

/// <summary>Notifications raised on the axis id.</summary>
public enum AxisInputChangeOperationsId
{
    MotorCreated = 20001,
    MotorRemoved = 20002,
    ConverterCreated = 20003,
    ConverterRemoved = 20005,
    SizingChanged = 20021,
    TransmissionChanged = NotificationMechanicalSystem.TransmissitionChanged,
    RampUpChanged = OccurredNotifications.UserInputRampUpChanged,
    StopEventsChanged = 20022
}

/// <summary>Notifications raised on the axis id for results of the axis.</summary>
public enum AxisOutputChangeOperationsId
{
    Updated = 20008
}

/// <summary>Notifications raised on the motor id.</summary>
public enum MotorInputChangeRequestsId
{
    MotorSelectionChangeRequest = 30000,
    MotorOutputChanged = 30004
}

/// <summary>Notifications raised on the converter id.</summary>
public enum ConverterInputChangeRequestsId
{
    ConverterSelectionChangeRequest = 40000,
    ConverterOutputChanged = 40004
}

/// <summary>Notifications raised on the ramp-up adapter id (the axis id).</summary>
public enum RampUpInputChangeRequestsId
{
    RampUpSelectionsChangeRequest = OccurredNotifications.UserInputRampUpChanged
}
