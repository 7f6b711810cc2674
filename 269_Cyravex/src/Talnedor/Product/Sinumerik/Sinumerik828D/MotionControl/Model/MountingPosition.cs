namespace Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.MotionControl.Model;

/// <summary>Defines the mouting position</summary>
public enum MountingPosition
{
    /// <summary>
    /// None is the default value and means no position is chosen.
    /// </summary>
    None,

    /// <summary>Horizontal</summary>
    Horizontal,

    /// <summary>Vertical</summary>
    Vertical
}
