/*
 * Rounds a double to twelve decimal places through one static helper method.
 */
namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math
{
  internal class FunctionSmoothing
  {
    #region METHODS

    internal static double ConvertTimeToValueWithSupportedDecimales(double value)
    {
      return System.Math.Round(value, 12);
    }

    #endregion METHODS

  }
}
