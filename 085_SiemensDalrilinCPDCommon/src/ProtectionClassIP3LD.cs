/*
 * IP protection classes for 3LD devices, with None first as the default.
 */
namespace Siemens.Dalrilin.CPD.Common
{
    public enum ProtectionClassIP3LD
    {
        None,
        IP00,
        IP020,
        IP040,
        IP44,
        IP65,
    }
}
