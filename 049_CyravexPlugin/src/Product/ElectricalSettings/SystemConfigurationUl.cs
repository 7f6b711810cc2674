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
    DC
}
