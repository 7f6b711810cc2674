/*
 * Handle mountings, each translated with a MountingOfHandle prefix and a Description postfix. None
 * needs no translation.
 */
using System.ComponentModel.DataAnnotations;

namespace Siemens.Dalrilin.CPD.Common
{
    [TranslatedEnum(Prefix = "MountingOfHandle", Postfix = "Description")]
    public enum MountingOfHandle3LD
    {
        [NotRequiresTranslation]
        None,

        FourHole,

        CenterHole,

        DirektOnSwitch
    }
}
