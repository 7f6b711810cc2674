using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.DeviceSelection.Iec.Fused
{
  /// <summary>
  /// Orders fuses best first: complete curve data, then smaller size, then lower current, then
  /// lower voltage, then indicator, then grip lugs. Nulls sort last.
  /// </summary>
  public class IecFusesTableElementSortingComparer : IComparer<IecFusesTableElement>
  {
    private const string m_NoCurveFileDataString = "#NO_DATA#";
    private const FuseIndicatorDesign m_PreferredIndicator = FuseIndicatorDesign.CombinedIndicator;
    private const FuseMountingType m_PreferredFuseMountingType = FuseMountingType.InsulatedGripLugs;

    // NH000 is smaller than NH00, so there is no preference. NH4a is the smaller fuse than NH4 supporting
    // the same ampere values, but being a slightly different physical size. When multiple types support
    // our range of values, we prefer the smaller size.
    private static readonly List<string> m_PreferredSizeOrder = ["NH000", "NH00", "NH0", "NH1", "NH2", "NH3", "NH4", "NH4a"];

    public int Compare(IecFusesTableElement x, IecFusesTableElement y)
    {
      if (x == null && y == null)
      {
        return 0;
      }

      if (x != null && y == null)
      {
        return -1;
      }

      if (x == null)
      {
        return 1;
      }

      // We prefer devices with complete curve data to those without
      int curveCompareStatus = CompareCurve(x.LetThroughEnergyCurveFileName, y.LetThroughEnergyCurveFileName);
      if (curveCompareStatus != 0)
      {
        return curveCompareStatus;
      }

      curveCompareStatus = CompareCurve(x.TrippingCurveUtFileName, y.TrippingCurveUtFileName);
      if (curveCompareStatus != 0)
      {
        return curveCompareStatus;
      }

      curveCompareStatus = CompareCurve(x.TrippingCurveOtFileName, y.TrippingCurveOtFileName);
      if (curveCompareStatus != 0)
      {
        return curveCompareStatus;
      }

      curveCompareStatus = CompareCurve(x.LetThroughCurrentCurveFileName, y.LetThroughCurrentCurveFileName);
      if (curveCompareStatus != 0)
      {
        return curveCompareStatus;
      }

      // We prefer smaller fuses, if available
      if (x.Size != y.Size)
      {
        return CompareSize(x.Size, y.Size);
      }

      // If we are still here, the prefer fuses with rated current closer to the current selected
      if (x.RatedCurrent != y.RatedCurrent)
      {
        return x.RatedCurrent.CompareTo(y.RatedCurrent);
      }

      // If we are still here, the prefer fuses with voltage closer to the current selected
      if (x.SupplyVoltage != y.SupplyVoltage)
      {
        return x.SupplyVoltage.CompareTo(y.SupplyVoltage);
      }

      // Some fuses have indicator, while others don't. The ones with indicator are preferred
      if (x.IdentificationIndicator != y.IdentificationIndicator)
      {
        return CompareIndicateor(x.IdentificationIndicator, y.IdentificationIndicator);
      }

      // Some fuses have grip lugs, might be preferred in some setups
      if (x.MountingType != y.MountingType)
      {
        return CompareHasIsolatedGripLugs(x.MountingType, y.MountingType);
      }

      return 0;
    }

    private static int CompareCurve(string x, string y)
    {
      bool xHasCurve = IsValidCurveFileName(x);
      bool yHasCurve = IsValidCurveFileName(y);
      if (xHasCurve && !yHasCurve)
      {
        return -1;
      }

      if (!xHasCurve && yHasCurve)
      {
        return 1;
      }

      return 0;
    }

    /// <summary>
    /// Sizes not in the list sort after listed ones. If both are unknown, or both equal, the result
    /// is 1, so the comparison is not symmetric for those pairs.
    /// </summary>
    private static int CompareSize(string sizeX, string sizeY)
    {
      int xIndex = m_PreferredSizeOrder.IndexOf(sizeX);
      int yIndex = m_PreferredSizeOrder.IndexOf(sizeY);

      // if x is not valid, and y is valid then y is preferred
      if (xIndex < 0 && yIndex >= 0)
      {
        return 1;
      }

      // if y is not valid, and x is valid then x is preferred
      if (yIndex < 0 && xIndex >= 0)
      {
        return -1;
      }

      // For example, NH0 (index 2) against NH2 (index 4) gives -1, so NH0 comes first.
      return xIndex >= yIndex ? 1 : -1;
    }

    /// <summary>
    /// If both sides have the preferred indicator, x wins; if neither does, x also wins, so the
    /// result depends on argument order.
    /// </summary>
    private static int CompareIndicateor(FuseIndicatorDesign identificationIndicatorX, FuseIndicatorDesign identificationIndicatorY)
    {
      // If the device has an indicator, it is preferred
      if (identificationIndicatorX == m_PreferredIndicator)
      {
        return -1;
      }

      if (identificationIndicatorY == m_PreferredIndicator)
      {
        return 1;
      }
      // When no indicator is preferred, we prefer NX00 fuses over NH00 fuses
      // See Design navigator page 45536 for details
      return -1;
    }

    /// <summary>
    /// The same ordering rules as CompareIndicateor apply, here for grip lugs.
    /// </summary>
    private static int CompareHasIsolatedGripLugs(FuseMountingType mountingTypeX, FuseMountingType mountingTypeY)
    {
      // If the device has grip lugs, it is preferred
      if (mountingTypeX == m_PreferredFuseMountingType)
      {
        return -1;
      }

      if (mountingTypeY == m_PreferredFuseMountingType)
      {
        return 1;
      }
      // When no grip lgus fuses is preferred, we prefer NX00 fuses over NH00 fuses
      // See Design navigator page 45536 for details
      return -1;
    }

    private static bool IsValidCurveFileName(string curveFileName)
    {
      return !curveFileName.IsNullOrEmpty() && !curveFileName.Equals(m_NoCurveFileDataString, StringComparison.OrdinalIgnoreCase);
    }
  }
}
