/*
 * Severe serializes as severe, whereas the configurator's SeverityOfInjury names position 1
 * Serious.
 */
using System.Runtime.Serialization;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Safexpert.Data
{
    public enum PerformanceLevelSeverity
    {
        [EnumMember(Value = "light")]
        Light,

        [EnumMember(Value = "severe")]
        Severe
    }
}
