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

}
