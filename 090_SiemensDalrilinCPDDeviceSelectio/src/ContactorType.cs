/*
 * Contactor kinds; UlMasterTableElement.Verify rejects a row whose type is None.
 */
namespace Siemens.Dalrilin.CPD.DeviceSelection
{
    public enum ContactorType
    {
        None,
        Standard,
        Semiconductor,
        Vacuum,
    }
}
