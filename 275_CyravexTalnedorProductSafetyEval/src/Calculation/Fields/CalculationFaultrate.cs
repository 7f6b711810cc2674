/*
 * Eight quantity values, B10 through Sil, plus None, which is 0 and so the value of any unset
 * field.
 */
namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation.Fields
{
    public enum CalculationFaultrate
    {
        None,
        B10,
        B10D,
        LambdaD,
        Mtbf,
        Mttf,
        Mttfd,
        Pl,
        Sil
    }
}
