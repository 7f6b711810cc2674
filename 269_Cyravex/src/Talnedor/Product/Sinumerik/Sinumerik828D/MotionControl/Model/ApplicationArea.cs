namespace Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.MotionControl.Model;

/// <summary>Defines the application area</summary>
public enum ApplicationArea
{
    /// <summary>
    /// None is the default value and means no area is chosen.
    /// </summary>
    None,

    /// <summary>Milling</summary>
    Milling,

    /// <summary>Turning</summary>
    Turning,

    /// <summary>Grinding</summary>
    Grinding
}
