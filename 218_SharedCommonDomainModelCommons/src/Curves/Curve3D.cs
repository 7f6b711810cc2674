using Compare = Siemens.Sizer.Significance.Compare;
using System.Linq;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Siemens.Sizer.Significance.Compare;

namespace Shared.Common.DomainModel.Commons.Curves
{
    /// <summary>Helper class for all calculations with 3d curves</summary>
    public static class Curve3D
    {
        /// <summary>
        /// Finds the next stricter point in the curve regarding the given x- and y-coordinates (Z coordinate ignored)
        /// </summary>
        /// <requirements>The CurvePoints must be sorted ascending first by X, then by Y</requirements>
        public static CurvePoint3D FindNextStricterPointInCurve(CurveData3D curveData, double x, double y)
        {
            // A null curve or a null point list yields null, so callers must handle a missing
            // point rather than an exception.
            if (curveData?.CurvePoints == null)
            {
                return null;
            }

            // Relies on the ascending X-then-Y order: the first point at or above both inputs is
            // the nearest stricter one, e.g. for x=5, y=3 with points (4,9),(6,2),(6,4) it returns
            // (6,4).
            var point = curveData.CurvePoints.FirstOrDefault(point => Compare.Double.IsGreaterOrEqual(point.X, x) && Compare.Double.IsGreaterOrEqual(point.Y, y));

            return point;
        }

        /// <summary>
        /// Gets the derating factor. If no derating factor is found 0 and false is returned.
        /// </summary>
        public static (double Z, bool DerateUsed) GetDeratingFactorOrZero(CurveData3D curveData, double x, double y)
        {
            var derateUsed = false;
            CurvePoint3D point = FindNextStricterPointInCurve(curveData, x, y);

            if (point == null)
            {
                return (0d, false);
            }

            // Exact comparison here, so a point equal to the inputs (even when the tolerant match
            // in the search picked a value slightly below) is not reported as derated.
            if (point.X > x || point.Y > y)
            {
                derateUsed = true;
            }

            // Looked up again by tolerant equality, so duplicate X/Y pairs resolve to the first
            // matching point's Z.
            var z = GetZFromXAndY(curveData, point.X, point.Y);
            return (z, derateUsed);
        }

        internal static double GetZFromXAndY(CurveData3D curveData, double x, double y)
        {
            if (curveData?.CurvePoints == null)
            {
                return 0.0d;
            }

            if (curveData.CurvePoints.Count == 0)
            {
                return 0.0d;
            }

            // Tolerant equality lets coordinates from another source match stored points despite
            // rounding differences.
            var zSearchedPoint = curveData.CurvePoints.FirstOrDefault(point => Compare.Double.IsEqual(point.X, x) && Compare.Double.IsEqual(point.Y, y));

            if (zSearchedPoint == null)
            {
                return 0.0d;
            }

            return zSearchedPoint.Z;
        }

        /// <summary>
        /// Gets the x and y limit. Returns double NaN if the curve has no data
        /// </summary>
        public static (double maximalValueOnXAxis, double maximalValueOnYAxis) GetXAndYLimit(CurveData3D curveData, double x, double y)
        {
            // An empty or null point list, or one without any point of positive Z, gives NaN for
            // both limits so callers can tell "no data" from a real limit of zero.
            if (curveData?.CurvePoints?.Any(c => c.Z > 0) != true)
            {
                return (double.NaN, double.NaN);
            }

            var currentPoint = GetCurrentOrNextStricterCurvePoint(curveData, x, y);
            // Points with Z of zero or below are treated as not usable and never set a limit.
            var curvePoints = curveData.CurvePoints.Where(c => c.Z > 0);

            var xLimit = 0.0;
            var yLimit = 0.0;
            // With a usable current point, only points at or beyond it on the same row or column
            // count; the current point itself is in both sets, so Max never sees an empty
            // sequence.
            if (currentPoint.z > 0)
            {
                xLimit = curvePoints.Where(c => c.Y == currentPoint.y && c.X >= currentPoint.x).Max(c => c.X);
                yLimit = curvePoints.Where(c => c.X == currentPoint.x && c.Y >= currentPoint.y).Max(c => c.Y);
            }
            else
            {
                // Without a usable current point, fall back to the current coordinate when the row
                // or column holds no usable points.
                var xMaxPoints = curvePoints.Where(c => c.Y == currentPoint.y);
                xLimit = xMaxPoints.Any() ? xMaxPoints.Max(c => c.X) : currentPoint.x;

                var yMaxPoints = curvePoints.Where(c => c.X == currentPoint.x);
                yLimit = yMaxPoints.Any() ? yMaxPoints.Max(c => c.Y) : currentPoint.y;
            }

            return (xLimit, yLimit);
        }

        internal static (double x, double y, double z) GetCurrentOrNextStricterCurvePoint(CurveData3D curveData, double x, double y)
        {
            double currentOrNextStricterX = 0.0;
            double currentOrNextStricterY = 0.0;

            // Assumes CurvePoints is not null; GetXAndYLimit checks that before calling.
            var curvePoints = curveData.CurvePoints.Where(c => c.Z > 0);
            var listX = curvePoints.Select(c => c.X).Distinct();
            var listY = curvePoints.Select(c => c.Y).Distinct();
            var strictX = listX.Where(c => c >= x);
            var strictY = listY.Where(c => c >= y);
            // Inputs beyond the largest axis value clamp to that maximum, e.g. X values 2,4,6 and
            // x=7 give 6; x=3 gives 4. Throws if no point has a positive Z, since Max then runs on
            // an empty sequence.
            currentOrNextStricterX = strictX.Any() ? strictX.Min() : listX.Max();
            currentOrNextStricterY = strictY.Any() ? strictY.Min() : listY.Max();

            var point = curvePoints.FirstOrDefault(c => c.X == currentOrNextStricterX && c.Y == currentOrNextStricterY);
            // When the chosen X and Y do not form an existing usable point, the inputs are
            // returned with Z of 0.
            return (point?.X ?? x, point?.Y ?? y, point?.Z ?? 0);
        }
    }
}
