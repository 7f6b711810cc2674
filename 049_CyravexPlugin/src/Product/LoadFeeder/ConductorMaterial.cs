namespace Cyravex.Plugin.Product.LoadFeeder;

public enum ConductorMaterial
{
    /// <summary>
    /// None is the default for an unset conductor material.
    /// </summary>
    None,
    Copper,
    Alu,

    // Members that 016 uses (another version of this enum); added after the existing ones.
    Cu
}
