/*
 * Rare and Common serialize as lowercase rare and common wherever serializers honour EnumMember.
 */
using System.Runtime.Serialization;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Safexpert.Data
{
    public enum PerformanceLevelFrequency
    {
        [EnumMember(Value = "rare")]
        Rare,

        [EnumMember(Value = "common")]
        Common
    }
}
