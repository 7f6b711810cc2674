/*
 * Switch-off characteristics of RCBOs, translated. One member joins two characteristic names.
 */
using System.ComponentModel.DataAnnotations;

namespace Siemens.Dalrilin.CPD.Common
{
    [TranslatedEnum]
    public enum SwitchOffCharactersticRcbo
    {
        None,
        ShortTimeDelayG_SuperResistantK,
        Selective,
        SuperResistantK,
        Instantaneous,
    }
}
