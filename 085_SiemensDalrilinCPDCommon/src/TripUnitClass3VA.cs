/*
 * Thermal or electronic trip unit class, translated with the Description_ prefix. None is not
 * translated.
 */
using System.ComponentModel.DataAnnotations;

namespace Siemens.Dalrilin.CPD.Common
{
    [TranslatedEnum(Prefix = "Description_")]
    public enum TripUnitClass3VA
    {
        [NotRequiresTranslation]
        None,
        Thermal,
        Electronic,
    }
}
