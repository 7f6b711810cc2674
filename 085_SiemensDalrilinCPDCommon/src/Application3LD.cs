/*
 * Lists the 3LD applications; None is the zero default value.
 */
namespace Siemens.Dalrilin.CPD.Common
{
    public enum Application3LD
    {
        None,
        MainSwitch,
        EmergencyStopSwitch,
        ToggleSwitch,
        Switch
    }
}
