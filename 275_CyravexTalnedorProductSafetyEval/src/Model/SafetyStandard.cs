/*
 * Three options: None, the zero default, then IEC 62061 and ISO 13849-1.
 */
namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model
{
    public enum SafetyStandard
    {
        None,
        Iec62061,
        Iso138491
    }
}
