/*
 * Am comes first with value 0 and string am, so Sil1 to Sil3 are 1 to 3, as in the model's
 * SafetyIntegrityLevel.
 */
using System.Runtime.Serialization;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Safexpert.Data
{
    public enum SafetyIntegrityLevelLevel
    {
        [EnumMember(Value = "am")]
        Am,

        [EnumMember(Value = "sil1")]
        Sil1,

        [EnumMember(Value = "sil2")]
        Sil2,

        [EnumMember(Value = "sil3")]
        Sil3
    }
}
