using System.ComponentModel.DataAnnotations;

namespace Siemens.Dalrilin.CPD.Common
{
    /// <summary>
    /// None is 2 and E is 4, while C, F and A are 0, 1 and 3; default(UlConstructionType) is C, not
    /// None.
    /// </summary>
    [TranslatedEnum(Prefix = "ConstructionType_")]
    public enum UlConstructionType
    {
        C,
        F,
        [NotRequiresTranslation]
        None = 2,
        A,
        [NotRequiresTranslation]
        E = 4,

        // Names that the single-line diagram (092) uses; added after the existing ones.
        Starter,
        Combination
    }
}
