namespace Cyravex.Plugin.Product.LoadFeeder;

public enum ConductorMaterial
{
    /// <summary>
    /// None is the default for an unset conductor material.
    /// </summary>
    None,
    Copper,
    Alu
}
