namespace Shared.Motor.DomainModel;

/// <summary>
/// Allows swapping the usage of the thermal model when consuming Sinamics Model 1 results.
/// <br/>
/// Since MiControl expects left shifted OLF, but some places in the code need the result without left shift,
/// we need to make a switch from SIN m1 result -> OLF to the old behavior OLF -> SIN m1 result
/// </summary>
public interface IThermalModelSwitch
{
    /// <summary>
    /// This is a method, not a property, so each call may give a fresh answer.
    /// </summary>
    bool UseThermalModel();
}
