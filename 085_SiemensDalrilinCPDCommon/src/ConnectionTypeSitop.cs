/*
 * Terminal connection types for Sitop; None is the zero default.
 */
namespace Siemens.Dalrilin.CPD.Common
{
    public enum ConnectionTypeSitop
    {
        None,
        ScrewConnection,
        SpringScrewConnection,
        PushInClamp,
        PushInClampWithScrew
    }
}
