/*
 * Five probabilities from very_likely (0) to negligible (4). The first is VeryLikely here but
 * Often in the configurator's ProbabilityOfOccurence; the other four names line up by position.
 */
using System.Runtime.Serialization;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Safexpert.Data
{
    public enum SafetyIntegrityLevelProbability
    {
        [EnumMember(Value = "very_likely")]
        VeryLikely,

        [EnumMember(Value = "likely")]
        Likely,

        [EnumMember(Value = "possible")]
        Possible,

        [EnumMember(Value = "rare")]
        Rare,

        [EnumMember(Value = "negligible")]
        Negligible,
    }
}
