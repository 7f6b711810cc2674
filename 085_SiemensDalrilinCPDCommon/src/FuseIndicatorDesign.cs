/*
 * Fuse indicator designs translated through Description; None, the zero default, has no
 * Description text.
 */
namespace Siemens.Dalrilin.CPD.Common;

using System.ComponentModel;

[TranslatedEnum(UseDescription = true)]
public enum FuseIndicatorDesign
{
    None,

    [Description("FuseIndicatorDesign_FrontIndicator")]
    FrontIndicator,

    [Description("FuseIndicatorDesign_CombinedIndicator")]
    CombinedIndicator,
}
