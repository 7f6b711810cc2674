/*
 * Four severities from death (0) to first_aid (3), in the same order as the configurator's
 * SeverityOfDamage, whose first member is named LossOfArm.
 */
using System.Runtime.Serialization;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Safexpert.Data
{
    public enum SafetyIntegrityLevelSeverity
    {
        [EnumMember(Value = "death")]
        Death,

        [EnumMember(Value = "permanent")]
        Permanent,

        [EnumMember(Value = "medical_attention")]
        MedicalAttention,

        [EnumMember(Value = "first_aid")]
        FirstAid
    }
}
