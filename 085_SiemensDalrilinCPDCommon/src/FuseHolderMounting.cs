/*
 * Mounting kinds of a fuse holder, translated through their Description texts, where None appears
 * as Unknown.
 */
namespace Siemens.Dalrilin.CPD.Common;

using System.ComponentModel;

[TranslatedEnum(UseDescription = true)]
public enum FuseHolderMounting
{
    /// <inheritdoc cref="NotSpecifiedTranslationAttribute"/>
    [Description("Unknown")]
    None,

    [Description("FuseHolderMounting_BusBar")]
    Busbar,

    [Description("FuseHolderMounting_BusBar8US")]
    Busbar8US,

    /// <summary>
    /// The texts differ from the member names here, such as FixedMounting for Fixed, so the two
    /// cannot be swapped.
    /// </summary>
    [Description("FuseHolderMounting_FixedMounting")]
    Fixed,

    [Description("FuseHolderMounting_MountingPlate")]
    MountingPlate,

    [Description("FuseHolderMounting_InLine")]
    InLine,

    [Description("FuseHolderMounting_FloorMounting")]
    Floor,

    [Description("FuseHolderMounting_FloorMountingAndDinRail")]
    FloorAndDinRail,
}
