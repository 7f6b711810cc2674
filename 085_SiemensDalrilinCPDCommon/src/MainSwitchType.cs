/*
 * Main switch kinds for IEC and UL, translated with the Description_ prefix. None needs no
 * translation.
 */
using System.ComponentModel.DataAnnotations;

namespace Siemens.Dalrilin.CPD.Common
{
    [TranslatedEnum(Prefix = "Description_")]
    public enum MainSwitchType
    {
        [NotRequiresTranslation]
        None,
        Iec3VA,
        Iec3LD3,
        Ul3VA_ITCB,
        Ul3LD5_MCS,
        Ul3VA_MCS
    }
}
