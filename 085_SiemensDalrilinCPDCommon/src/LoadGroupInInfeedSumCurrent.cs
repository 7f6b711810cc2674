/*
 * A yes, no or unset answer, translated with the Cpd_ prefix. None is 0, the default.
 */
using System.ComponentModel.DataAnnotations;

namespace Siemens.Dalrilin.CPD.Common
{
    [TranslatedEnum(Prefix = "Cpd_")]
    public enum LoadGroupInInfeedSumCurrent
    {
        None = 0,
        Yes = 1,
        No = 2,
    }
}
