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
    AC600Y_347,

    // Values that the control-panel parts (085-092) use.
    AC690,
    AC1000,
    DC24
}
