using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Data;

namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math
{
  /// <summary>
  /// Globale Konstanten.
  /// </summary>
  public static class Constants
  {
    #region FIELDS AND CONSTANTS

    /// <summary>
    /// The default precision value.
    /// </summary>
    public const double DefaultPrecision = 0.0000000001d;

    /// <summary>
    /// The value which is used to calculate a comparison precision based on a given source value.
    /// </summary>
    public const double DefaultMultiplierForRelativePrecision = 0.000000000000001d;

    /// <summary>
    /// One full turn in radians, 0 to 2π.
    /// </summary>
    public static readonly ValueRange FullCircle = new ValueRange(0, System.Math.PI * 2);

    /// <summary>
    /// The unit range 0 to 1.
    /// </summary>
    public static readonly ValueRange NormativeRange = new ValueRange(0, 1);

    public const double Half = 0.5;

    public const double Quarter = 0.25;

    #endregion FIELDS AND CONSTANTS

  }
}
