/*
 * The single member serializes as its EnumMember string, not its C# name.
 */
using System.Runtime.Serialization;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Safexpert.Data
{
    public enum Format
    {
        [EnumMember(Value = "se_tia_ex")]
        SetiaEx
    }
}
