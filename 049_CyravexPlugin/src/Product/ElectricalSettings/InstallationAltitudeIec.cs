namespace Cyravex.Plugin.Product.ElectricalSettings;

public enum InstallationAltitudeIec
{
    /// <summary>
    /// Altitude has a single IEC member here.
    /// </summary>
    Equals1000,

    // Values that the control-panel parts (085-092) use.
    GreaterThan1000M
}
