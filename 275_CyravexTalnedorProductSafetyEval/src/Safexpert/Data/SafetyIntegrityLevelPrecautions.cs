/*
 * Ordered Likely, Possible, Impossible, the reverse of the configurator's ProbabilityOfAvoidance,
 * and serialized in lowercase.
 */
using System.Runtime.Serialization;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Safexpert.Data
{
    public enum SafetyIntegrityLevelPrecautions
    {
        [EnumMember(Value = "likely")]
        Likely,
        
        [EnumMember(Value = "possible")]
        Possible,

        [EnumMember(Value = "impossible")]
        Impossible
    }
}
