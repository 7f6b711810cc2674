/*
 * Values are explicit. The UL variants get 21 and 61, next to IP20 (2) and IP65 (5), and IPXXB is
 * 9.
 */
namespace Siemens.Dalrilin.CPD.Common
{
    public enum ProtectionClassIPSinamics
    {
        None = 0,
        IP00 = 1,
        IP20 = 2,
        IP20_UL_OpenType = 21,
        IP40 = 3,
        IP44 = 4,
        IP65 = 5,
        IP55 = 6,
        IP65_66_UL_Type4X = 61,
        IPXXB = 9
    }
}
