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
    UngroundedDelta
}
