namespace Cyravex.Plugin.Product.ElectricalSettings;

/// <summary>
/// None is the zero value, so an unset field reads as None.
/// </summary>
public enum IecSystemConfiguration
{
    None,
    TN_S,
    TN_C,
    TT,
    IT,
}
