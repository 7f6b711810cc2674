namespace Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.MotionControl.Model;

/// <summary>Defines the application area for Sinumerik 808D advanced</summary>
public enum ApplicationArea
{
    /// <summary>
    /// None comes first, so a default-initialised value means no area has been chosen.
    /// </summary>
    None,

    /// <summary>Milling</summary>
    Milling,

    /// <summary>Turning</summary>
    Turning
}
