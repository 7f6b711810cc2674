/*
 * Explicit values make Sil1 to Sil3 cast to 1 to 3, Other to 4 and NotApplicable to -1.
 */
namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;

public enum SafetyIntegrityLevel
{
    NotApplicable = -1,
    None = 0,
    Sil1 = 1,
    Sil2 = 2,
    Sil3 = 3,
    Other = 4,
}
