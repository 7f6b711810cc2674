namespace Cyravex.Plugin.Product.ElectricalSettings;

public enum SystemConfigurationUl
{
    /// <summary>
    /// None is the default for an unset UL system configuration.
    /// </summary>
    None,
    GroundedWye,
    CornerGroundedDelta,
    UngroundedWye,
    UngroundedDelta,

    // Values that the control-panel parts (085-092) use.
    DeltaLVDelta,
    StarLVDelta,
    StarLVGrdStarGrd,
    StarLVStarGrd,
    DC,

    // Members that 016 uses (another version of this enum); added after the existing ones.
    Wye
}
