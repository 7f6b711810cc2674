/*
 * Handle designs tagged for translation with a DesignOfHandle3LD prefix and Description postfix;
 * None is exempt.
 */
namespace Siemens.Dalrilin.CPD.Common;

[TranslatedEnum(Prefix = "DesignOfHandle3LD", Postfix = "Description")]
public enum DesignOfHandle3LD
{
    [NotRequiresTranslation]
    None,
    Rotary,
    Knob,
    NoHandle,
    DoorDrive,
}
