/*
 * Lists the 3RV protection applications; None is zero, the default for an unset value of this
 * type.
 */
namespace Siemens.Dalrilin.CPD.Common
{
    public enum Application3RV
    {
        None,
        LineProtection,
        LineProtectionUL,
        MotorProtection,
        MotorProtectionWithOVRelay,
        StarterProtection,
        TransformerProtection,
        TransformerProtectionUL,
        DistanceProtection,
        FuseMonitoring
    }
}
