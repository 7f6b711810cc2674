namespace Cyravex.Plugin.Product.ElectricalSettings;

public enum InstallationAltitudeIec
{
    /// <summary>
    /// Altitude has a single IEC member here.
    /// </summary>
    Equals1000,
}
