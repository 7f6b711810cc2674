namespace Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.MotionControl.Model;

/// <summary>Defines the language layout Sinumerik 808D advanced</summary>
public enum Layout
{
    /// <summary>
    /// None is the default value and means no layout is chosen.
    /// </summary>
    None,

    English,

    Chinese
}
