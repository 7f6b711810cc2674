namespace Cyravex.Plugin.Product.LoadFeeder;

public enum IecInstallationMethod
{
    /// <summary>
    /// Same members as the ElectricalSettings installation method enum.
    /// </summary>
    None,
    B1,
    B2,
    C,
    E,

    // Members that 016 uses (another version of this enum); added after the existing ones.
    A1,
    Method_B2,
    Method_C
}
