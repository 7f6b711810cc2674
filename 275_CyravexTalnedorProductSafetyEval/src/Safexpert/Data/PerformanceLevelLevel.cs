/*
 * Levels a to e go on the wire as single lowercase letters. Integers start at 0 here, whereas in
 * the model's PerformanceLevel PlA is 1.
 */
using System.Runtime.Serialization;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Safexpert.Data
{
    public enum PerformanceLevelLevel
    {
        [EnumMember(Value = "a")]
        PlA,

        [EnumMember(Value = "b")]
        PlB,

        [EnumMember(Value = "c")]
        PlC,

        [EnumMember(Value = "d")]
        PlD,

        [EnumMember(Value = "e")]
        PlE
    }
}
