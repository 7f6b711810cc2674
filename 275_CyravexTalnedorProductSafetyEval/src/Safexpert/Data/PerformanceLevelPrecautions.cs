/*
 * Serialized as lowercase possible and impossible; Possible is 0 and so the default.
 */
using System.Runtime.Serialization;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Safexpert.Data
{
    public enum PerformanceLevelPrecautions
    {
        [EnumMember(Value = "possible")]
        Possible,

        [EnumMember(Value = "impossible")]
        Impossible
    }
}
