/*
 * High comes first, so it is 0 and the default; it serializes as high or low.
 */
using System.Runtime.Serialization;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Safexpert.Data
{
    public enum PerformanceLevelProbability
    {
        [EnumMember(Value = "high")]
        High,
        [EnumMember(Value = "low")]
        Low
    }
}
