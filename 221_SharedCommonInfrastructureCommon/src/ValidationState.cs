namespace Shared.Common.Infrastructure.Commons;

/// <summary>
/// The first member is the default value of the enum, so an unset state reads as uninitialized.
/// </summary>
public enum ValidationState
{
    __Uninitialized__,
    Pending,
    Done,
    Failed,
    // The names the UI backend strategies (141, 158, 107, 181, ...) give the same states: the controller state machine
    // starts a service unless the inputs have failed.
    Valid = Done,
    NotValid = Failed,
    InputMissing = Failed,
    Waiting = Pending,
    // The names the motor brokers (175) give their input states; the broker state machine starts the service unless
    // the inputs are pending.
    Completed = Done,
    ValidationIsNotPossible = Failed,
    // The name the plug-in types (170, 180) give the unset state.
    Uninitialized = __Uninitialized__,
    // The names 180's motor and alien motor give the unset state.
    NotInitialized = __Uninitialized__,
    Undefined = __Uninitialized__,
}
