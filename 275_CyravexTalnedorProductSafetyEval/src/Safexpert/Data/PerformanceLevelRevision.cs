/*
 * Each member maps to an underscore-joined edition string. The third member's C# name matches its
 * string exactly, while the first two use Pascal-cased names.
 */
using System.Runtime.Serialization;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Safexpert.Data
{
    public enum PerformanceLevelRevision
    {
        [EnumMember(Value = "en_iso_13849_1_2008")]
        EnIso13849_1_2008,

        [EnumMember(Value = "en_iso_13849_1_2015")]
        EnIso13849_1_2015,

        [EnumMember(Value = "en_iso_13849_1_2023")]
        en_iso_13849_1_2023,
    }
}
