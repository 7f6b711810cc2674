/*
 * Serializers that honour EnumMember write and read these as export and import.
 */
using System.Runtime.Serialization;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Safexpert.Data
{
    public enum Action
    {
        [EnumMember(Value = "export")]
        Export,

        [EnumMember(Value = "import")]
        Import
    }
}
