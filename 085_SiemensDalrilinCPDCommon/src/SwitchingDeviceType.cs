/*
 * Switching device kinds for 3RT and 3RF devices, with None first.
 */
namespace Siemens.Dalrilin.CPD.Common
{
    public enum SwitchingDeviceType
    {
        None,
        
        Contactor_3RT,
        SemconductorContactor_3RF,
        SolidStateRelay_3RF
    }
}
