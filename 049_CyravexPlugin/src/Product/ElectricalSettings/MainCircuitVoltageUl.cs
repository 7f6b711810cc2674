namespace Cyravex.Plugin.Product.ElectricalSettings;

public enum MainCircuitVoltageUl
{
    /// <summary>
    /// None is the default; the Y members name wye supplies with two voltages.
    /// </summary>
    None,
    AC240,
    AC480,
    AC480Y_277,
    AC600,
    AC600Y_347
}
