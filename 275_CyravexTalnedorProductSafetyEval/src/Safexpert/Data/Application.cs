/*
 * Serializers honouring EnumMember map both members to the lowercase strings in their attributes.
 */
using System.Runtime.Serialization;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Safexpert.Data
{
    public enum Application
    {
        [EnumMember(Value = "safexpert")]
        Safexpert,

        [EnumMember(Value = "tia")]
        Tia
    }
}
