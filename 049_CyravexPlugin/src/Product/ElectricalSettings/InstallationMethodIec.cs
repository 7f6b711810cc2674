namespace Cyravex.Plugin.Product.ElectricalSettings;

public enum InstallationMethodIec
{
    /// <summary>
    /// None is the default; B1, B2, C and E are the installation methods offered.
    /// </summary>
    None,
    B1,
    B2,
    C,
    E,

    // Members that 016 uses (another version of this enum); added after the existing ones.
    FreeAir,
    Method1
}
