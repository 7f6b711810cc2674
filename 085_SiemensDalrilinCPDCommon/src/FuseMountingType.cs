/*
 * Fuse mounting types by kind of grip lug; None, the zero default, carries no Description.
 */
namespace Siemens.Dalrilin.CPD.Common;

using System.ComponentModel;

[TranslatedEnum(UseDescription = true)]
public enum FuseMountingType
{
    None,

    [Description("FuseMountingType_LiveGripLugs")]
    LiveGripLugs,

    [Description("FuseMountingType_InsulatedGripLugs")]
    InsulatedGripLugs,
}
