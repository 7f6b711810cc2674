/*
 * Two editions, serialized as snake_case strings whose prefixes en_ and iec_ match their member
 * names.
 */
using System.Runtime.Serialization;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Safexpert.Data
{
    public enum SafetyIntegrityLevelRevision
    {
        [EnumMember(Value = "en_62061_2005")]
        En62061_2005,

        [EnumMember(Value = "iec_62061_2021")]
        Iec62061_2021
    }
}
