namespace Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.MotionControl.Model;

/// <summary>
/// Defines the software packages that are available for srm-type
/// sinumerik 828D
/// </summary>
public enum SoftwarePackage
{
    /// <summary>
    /// None is the default value and means no package is chosen.
    /// </summary>
    None,

    /// <summary>Software package 24x</summary>
    Sw24X,

    /// <summary>Software package 26x</summary>
    Sw26X,

    /// <summary>Software package 28x</summary>
    Sw28X
}
