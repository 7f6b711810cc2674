/*
 * Lists the 3LD colours; only None and Grey are marked NotRequiresTranslation.
 */
namespace Siemens.Dalrilin.CPD.Common
{
    [TranslatedEnum(Prefix = "Description_")]
    public enum Color3LD
    {
        [NotRequiresTranslation]
        None,
        Black,
        RedYellow,

        [NotRequiresTranslation]
        Grey,

        Standard
    }
}
