/*
 * Lists the 3VA protection and switch applications; None is zero, the default value.
 */
namespace Siemens.Dalrilin.CPD.Common
{
    public enum Application3VA
    {
        None,
        SystemProtection,
        MotorProtection,
        StarterProtection,
        SwitchDisconnector,
        MoldedCaseSwitch,
        EmergencyStopSwitch,
        MainSwitch,
        Switch,
        ToggleSwitch,
        DcSwitch
    }
}
