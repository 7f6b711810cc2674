using Compare = Siemens.Sizer.Significance.Compare;
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Siemens.Sizer.Significance;
using Siemens.Sizer.Significance.Compare;

namespace Shared.Common.DomainModel.Commons.Curves
{
    /// <summary>
    /// Represents a 2-dimensional function.
    /// </summary>
    public class Curve2D : EqualityComparerBase<Curve2D>, ICurve2DAccessor, ICloneable<ICurve2DAccessor>
    {
        /// <summary>
        /// Contains the curve's points.
        /// </summary>
        private readonly List<CurvePoint2D> _curvePoints;

        /// <summary>
        /// Minimum of first value of points
        /// </summary>
        private double _minimumX;
        /// <summary>
        /// Minimum of first value of points
        /// </summary>
        [Obsolete]
        private double MinimumX
        {
            get { return _minimumX; }
        }

        /// <summary>
        /// Minimum of first value of points rounded at significance
        /// </summary>
        private double _minimumX_minimumSignificance;
        /// <summary>
        /// Minimum of first value of points rounded at significance
        /// </summary>
        [Obsolete]
        private double MinimumX_minimumSignificance
        {
            get { return _minimumX_minimumSignificance; }
        }

        /// <summary>
        /// Maximum of first value of points
        /// </summary>
        private double _maximumX;
        /// <summary>
        /// Maximum of first value of points
        /// </summary>
        [Obsolete]
        private double MaximumX
        {
            get { return _maximumX; }
        }

        /// <summary>
        /// Maximum of first value of points rounded at significance
        /// </summary>
        private double _maximumX_minimumSignificance;
        /// <summary>
        /// Maximum of first value of points rounded at significance
        /// </summary>
        [Obsolete]
        private double MaximumX_minimumSignificance
        {
            get { return _maximumX_minimumSignificance; }
        }

        /// <summary>
        /// Minimum of second value of points
        /// </summary>
        private double _minimumY;
        /// <summary>
        /// Minimum of second value of points
        /// </summary>
        [Obsolete]
        private double MinimumY
        {
            get { return _minimumY; }
        }

        /// <summary>
        /// Maximum of second value of points
        /// </summary>
        private double _maximumY;
        /// <summary>
        /// Maximum of second value of points
        /// </summary>
        [Obsolete]
        private double MaximumY
        {
            get { return _maximumY; }
        }

        /// <summary>
        /// If <c>true</c> no more points can be added to the curve.
        /// </summary>
        private bool _isLocked;
        /// <summary>
        /// If <c>true</c> no more points can be added to the curve.
        /// </summary>
        [Obsolete]
        private bool IsLocked
        {
            get { return _isLocked; }
        }

        /// <summary>
        /// The last X value from <see cref="AddPoint(double,double,double,double,double,double)"/>
        /// </summary>
        private double _previousX;
        /// <summary>
        /// The last X value from <see cref="AddPoint(double,double,double,double,double,double)"/>
        /// </summary>
        [Obsolete]
        private double PreviousX
        {
            get { return _previousX; }
        }

        /// <summary>
        /// The last Y value from <see cref="AddPoint(double,double,double,double,double,double)"/>
        /// </summary>
        private double _previousY;
        /// <summary>
        /// The last Y value from <see cref="AddPoint(double,double,double,double,double,double)"/>
        /// </summary>
        [Obsolete]
        private double PreviousY
        {
            get { return _previousY; }
        }

        /// <summary>
        /// Indicates whether a value has already been passed while the curve had no points
        /// </summary>
        private bool _previousAdded;


        /// <summary>
        /// Default constructor
        /// </summary>
        public Curve2D()
        {
            _curvePoints = new List<CurvePoint2D>();
        }

        /// <summary>
        /// Constructor with fixed number of points
        /// </summary>
        /// <param name="p_Capacity">Maximum number of <see cref="CurvePoint2D">points</see> in the curve.</param>
        public Curve2D(int p_Capacity)
        {
            _curvePoints = new List<CurvePoint2D>(p_Capacity);
        }

        /// <summary>
        /// Constructor with arguments.
        /// </summary>
        /// <param name="curveData">Factors are used to reduce the number of digits and avoid confusion
        /// with the approximation error of double calculation</param>
        /// <param name="xFactor">Factor for the x-coordintes</param>
        /// <param name="yFactor">Factor for the y-coordintes</param>
        public Curve2D(CurveData<CurvePoint2D, CurveData2D> curveData, double xFactor = 1.0, double yFactor = 1.0)
        {
            if (curveData == null)
                return;

            _curvePoints = new List<CurvePoint2D>(curveData.CurvePoints.Count);

            for (var i = 0; i < curveData.CurvePoints.Count; i++)
                Add(new CurvePoint2D(curveData.CurvePoints[i].X * xFactor, curveData.CurvePoints[i].Y * yFactor));
        }

        /// <summary>
        /// Constructor with arrays.
        /// </summary>
        /// <param name="p_Size">Number of elements to add from each array</param>
        /// <param name="p_XValues">Array containing x-coordintes.</param>
        /// <param name="p_YValues">Array containing y-coordintes.</param>
        public Curve2D(int p_Size, double[] p_XValues, double[] p_YValues)
        {
            if (p_XValues == null)
                return;

            if (p_YValues == null)
                return;

            _curvePoints = new List<CurvePoint2D>(p_Size);
            var count = p_Size;

            for (var i = 0; i < count; i++)
                Add(new CurvePoint2D(p_XValues[i], p_YValues[i]));
        }

        /// <summary>
        /// Copy Constructor
        /// </summary>
        /// <param name="otherCurve2D"></param>
        public Curve2D(Curve2D otherCurve2D)
        {
            if (otherCurve2D == null)
                return;

            _minimumX = otherCurve2D._minimumX;
            _minimumX_minimumSignificance = otherCurve2D._minimumX_minimumSignificance;
            _maximumX = otherCurve2D._maximumX;
            _maximumX_minimumSignificance = otherCurve2D._maximumX_minimumSignificance;

            _minimumY = otherCurve2D._minimumY;
            _maximumY = otherCurve2D._maximumY;

            _isLocked = otherCurve2D._isLocked;

            _previousX = otherCurve2D._previousX;
            _previousY = otherCurve2D._previousY;
            _previousAdded = otherCurve2D._previousAdded;

            // The point list is shared with the source curve, so RemoveRedundantPoints or Add on
            // either instance changes both; only the bounds and lock state are copied by value.
            _curvePoints = otherCurve2D._curvePoints; //It is shared, not copied
        }

        /// <summary>
        /// Returns the smallest x value.
        /// </summary>
        public double GetMinX()
        {
            return _minimumX;
        }

        /// <summary>
        /// returns the largest x value.
        /// </summary>
        public double GetMaxX()
        {
            return _maximumX;
        }

        /// <summary>
        /// Returns the smallest y value.
        /// </summary>
        public double GetMinY()
        {
            return _minimumY;
        }

        /// <summary>
        /// Returns the largest y value.
        /// </summary>
        public double GetMaxY()
        {
            return _maximumY;
        }

        /// <summary>
        /// Returns the Y value corresponding to the given X value (ignores Y-values from duplicate X values)
        /// </summary>
        /// <param name="xValue">the X value for which to compute the Y value</param>
        /// <param name="xValue_minSig">minimum significance for the X value</param>
        /// <param name="yValue">Calculated Y-Value for the given X-Value</param>
        /// <returns>
        /// <c>True</c> if a corresponding y value exists.
        /// Returns <c>False</c> if x lies outside the domain of the curve
        /// </returns>
        public bool TryGetYFromX(double xValue, double xValue_minSig, out double yValue)
        {
            yValue = 0;

            // The domain check is done on the three-significant-digit values, so a caller must
            // pass xValue_minSig rounded the same way; an unrounded value can be rejected even
            // though it lies inside the curve.
            if (Compare.Double.IsGreater(_minimumX_minimumSignificance, xValue_minSig)
                || Compare.Double.IsLower(_maximumX_minimumSignificance, xValue_minSig))
            {
                return false;
            }

            // Values just below the first x that round to the same three significant digits as the
            // minimum count as on the curve and take the first point's y, with no extrapolation.
            if (Compare.Double.IsGreater(_minimumX, xValue) && Compare.Double.IsEqual(_minimumX_minimumSignificance, xValue_minSig))
            {
                yValue = _curvePoints[0].Y;
                return true;
            }

            // Mirror of the lower edge: values just past the last x that round to the rounded
            // maximum take the last point's y.
            if (Compare.Double.IsLower(_maximumX, xValue) && Compare.Double.IsEqual(_maximumX_minimumSignificance, xValue_minSig))
            {
                yValue = _curvePoints[_curvePoints.Count - 1].Y;
                return true;
            }

            // Points are ascending in x, so the first segment whose right end exceeds xValue
            // contains it. With duplicate x values the first matching point wins, which is why
            // later y values of duplicates are ignored.
            for (var i = 0; i < _curvePoints.Count; i++)
            {
                if (Compare.Double.IsEqual(_curvePoints[i].X, xValue))
                {
                    yValue = _curvePoints[i].Y;
                    return true;
                }

                // Reaching the last point without a match means xValue lies beyond the last x but
                // still rounds inside the domain without rounding exactly to the maximum.
                if (_curvePoints.Count == i + 1)
                {
                    return false;
                }

                if (Compare.Double.IsGreater(_curvePoints[i + 1].X, xValue))
                {
                    yValue = SZMath.Interpolate_Linear(_curvePoints[i].X, _curvePoints[i].Y,
                        _curvePoints[i + 1].X, _curvePoints[i + 1].Y, xValue);
                    return true;
                }
            }

            // Reached only for an empty point list, after the significance checks passed; yValue
            // stays 0.
            return true;
        }

        /// <summary>
        /// Returns the Y value corresponding to the given X value (ignores Y-values from duplicate X values).
        /// Starts lookup with an offset instead of at element 0. Run reverse, down to index 0.
        /// Meant to be used in a sequential way to workaround one issue with <see cref="TryGetYFromX"/>:
        /// Instead of using a linear search from start of the list to the end, perform a reverse
        /// linear search. Then in a sequentially called method the linear search only has to go over
        /// all elements once.
        /// </summary>
        /// <param name="xValue">the X value for which to compute the Y value</param>
        /// <param name="xValue_minSig">minimum significance for the X value</param>
        /// <param name="startIndex">index of first element to be evaluated, and next time the returned
        /// <paramref name="lastConsideredIndex"/> can be used.</param>
        /// <param name="lastConsideredIndex">last index checked during call to method </param>
        /// <param name="yValue">Calculated Y-Value for the given X-Value</param>
        /// <returns>
        /// <c>True</c> if a corresponding y value exists.
        /// Returns <c>False</c> if x lies outside the domain of the curve
        /// </returns>
        public bool TryGetYFromXReverse(double xValue, double xValue_minSig, int startIndex, out int lastConsideredIndex, out double yValue)
        {
            yValue = 0;
            lastConsideredIndex = startIndex;

            // startIndex beyond the last point is rejected before any indexing; a negative
            // startIndex skips the loop and reaches the final return with yValue 0.
            if (Compare.Double.IsGreater(_minimumX_minimumSignificance, xValue_minSig)
                || Compare.Double.IsLower(_maximumX_minimumSignificance, xValue_minSig)
                || startIndex >= _curvePoints.Count
                )
            {
                return false;
            }

            if (Compare.Double.IsGreater(_minimumX, xValue) && Compare.Double.IsEqual(_minimumX_minimumSignificance, xValue_minSig))
            {
                yValue = _curvePoints[0].Y;
                return true;
            }

            if (Compare.Double.IsLower(_maximumX, xValue) && Compare.Double.IsEqual(_maximumX_minimumSignificance, xValue_minSig))
            {
                yValue = _curvePoints[_curvePoints.Count - 1].Y;
                return true;
            }

            // Walks down from startIndex, so a caller querying descending x values can pass the
            // returned lastConsideredIndex back in and visit each point only once overall.
            for (var i = startIndex; 0 <= i; i--)
            {
                if (Compare.Double.IsEqual(_curvePoints[i].X, xValue))
                {
                    yValue = _curvePoints[i].Y;
                    lastConsideredIndex = i;
                    return true;
                }

                // Reaching index 0 without a match means xValue lies below every point from
                // startIndex down, so no bracketing segment exists.
                if (i == 0)
                {
                    return false;
                }

                // Segment found when the left neighbour lies strictly below xValue; with duplicate
                // x values the highest index matching exactly wins, unlike the forward search.
                if (Compare.Double.IsLower(_curvePoints[i - 1].X, xValue))
                {
                    // check with the next and previous point
                    yValue = SZMath.Interpolate_Linear(_curvePoints[i - 1].X, _curvePoints[i - 1].Y,
                        _curvePoints[i].X, _curvePoints[i].Y, xValue);
                    lastConsideredIndex = i;
                    return true;
                }
            }

            return true;
        }


        /// <summary>
        /// Returns the Y value corresponding to the given X value (ignores Y-values from duplicate X values)
        /// </summary>
        /// <param name="xValue">the X value for which to compute the Y value</param>
        /// <param name="xValue_minSig">minimum significance for the X value</param>
        /// <param name="yValue">Calculated Y-Value for the given X-Value</param>
        /// <returns>
        /// <c>True</c> if a corresponding y value exists.
        /// </returns>
        public bool TryGetYFromXExtrapolated(double xValue, double xValue_minSig, out double yValue)
        {
            yValue = 0;

            // Extrapolation needs two points to define a slope, so curves with zero or one point
            // never extrapolate.
            if (_curvePoints.Count <= 1)
                return false;

            // Extends the line through the first two points. Values inside the domain return
            // false, so callers use this only after TryGetYFromX failed.
            if (Compare.Double.IsGreater(_minimumX_minimumSignificance, xValue_minSig))
            {
                yValue = SZMath.Extrapolate_Linear_Y(_curvePoints[0].X, _curvePoints[0].Y, _curvePoints[1].X,
                    _curvePoints[1].Y, xValue);
                return true;
            }

            // Extends the line through the last two points. For example, points (1, 10) and (2,
            // 14) give y = 18 at x = 3.
            if (Compare.Double.IsLower(_maximumX_minimumSignificance, xValue_minSig))
            {
                yValue = SZMath.Extrapolate_Linear_Y(_curvePoints[_curvePoints.Count - 2].X,
                    _curvePoints[_curvePoints.Count - 2].Y,
                    _curvePoints[_curvePoints.Count - 1].X, _curvePoints[_curvePoints.Count - 1].Y, xValue);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the X value corresponding to the given Y value.
        /// </summary>
        /// <param name="yValue">the Y value for which to compute X values</param>
        /// <returns>
        /// A tuple consisting of the results: 
        /// <item>Boolean: <c>True</c>:  if at least one corresponding x value exists.
        /// Returns <c>False</c> if y lies outside the codomain of the curve</item>
        /// <item>List of double: All corresponding X-Values. Empty list if none exist.</item></returns>
        public (bool UniqueResult, IReadOnlyList<double> XValues) GetXFromY(double yValue)
        {
            // The range check uses three significant digits, so a y slightly outside the observed
            // y range is still accepted and then snapped to the nearest extreme point below.
            if (Compare.Double.IsGreater(_minimumY, yValue, sigDigits: 3) || Compare.Double.IsLower(_maximumY, yValue, sigDigits: 3))
                return (false, new List<double>());

            var actualOccurences = new List<double>();

            // The last point is excluded here because each step also reads point i + 1; it is
            // handled separately after the loop.
            for (var i = 0; i < _curvePoints.Count - 1; i++)
            {
                if (Compare.Double.IsEqual(_curvePoints[i].Y, yValue))
                {
                    actualOccurences.Add(_curvePoints[i].X);
                    continue;
                }

                // A y just below the minimum but equal to it at three significant digits maps to
                // the x of every point that holds the minimum.
                if (Compare.Double.IsEqual(_minimumY, _curvePoints[i].Y) && Compare.Double.IsGreater(_minimumY, yValue)
                    && Compare.Double.IsEqual(_minimumY, yValue, sigDigits: 3))
                {
                    actualOccurences.Add(_curvePoints[i].X);
                    continue;
                }

                if (Compare.Double.IsEqual(_maximumY, _curvePoints[i].Y) && Compare.Double.IsLower(_maximumY, yValue)
                    && Compare.Double.IsEqual(_maximumY, yValue, sigDigits: 3))
                {
                    actualOccurences.Add(_curvePoints[i].X);
                    continue;
                }

                // Strict crossings only: a segment whose end touches yValue exactly is covered by
                // the equality check on that point, which avoids listing the same x twice.
                if (Compare.Double.IsGreater(yValue, _curvePoints[i].Y) && Compare.Double.IsLower(yValue, _curvePoints[i + 1].Y)
                    || Compare.Double.IsLower(yValue, _curvePoints[i].Y) && Compare.Double.IsGreater(yValue, _curvePoints[i + 1].Y))
                {
                    actualOccurences.AddRange(SZMath.Interpolate_LinearEx(_curvePoints[i].X, _curvePoints[i].Y,
                        _curvePoints[i + 1].X, _curvePoints[i + 1].Y, yValue));
                }
            }

            // Same three checks as in the loop for the last point. On an empty curve this indexing
            // throws, unless the range check above already returned.
            if (Compare.Double.IsEqual(_curvePoints[^1].Y, yValue))
            {
                actualOccurences.Add(_curvePoints[^1].X);
            }
            else if (Compare.Double.IsEqual(_minimumY, _curvePoints[^1].Y) && Compare.Double.IsGreater(_minimumY, yValue)
                                                           && Compare.Double.IsEqual(_minimumY, yValue, sigDigits: 3))
            {
                actualOccurences.Add(_curvePoints[^1].X);
            }
            else if (Compare.Double.IsEqual(_maximumY, _curvePoints[^1].Y) && Compare.Double.IsLower(_maximumY, yValue)
                                                           && Compare.Double.IsEqual(_maximumY, yValue, sigDigits: 3))
            {
                actualOccurences.Add(_curvePoints[^1].X);
            }

            return (true, actualOccurences);
        }

        /// <summary>
        /// Returns a copy of the curve where the maximum x value is not higher than xMax
        /// </summary>
        internal Curve2D CutCurveAtMaxX(double xMax)
        {
            // The curve itself, not a copy, is returned when nothing needs cutting, so changes to
            // the result also affect this curve.
            if (Compare.Double.IsGreaterOrEqual(xMax, GetMaxX()))
                return this;

            var newCurve = new Curve2D();

            foreach (var point in _curvePoints)
            {
                // The lower bound 0 lets the first point through as long as its x is not negative.
                // The first point beyond xMax is replaced by an interpolated point at xMax, and
                // the curve then locks, so later points are dropped.
                newCurve.AddPoint(
                    x: point.X,
                    y: point.Y,
                    xLowerBound: 0,
                    xUpperBound: xMax);  //AddPoint will handle the artificial decrease of the points
            }

            return newCurve;
        }

        /// <summary>
        /// Lowers the current curve to the boundaries of the other curve
        /// </summary>
        /// <param name="otherCurve"></param>
        public ICurve2DAccessor LimitYToOtherCurve(ICurve2DAccessor otherCurve)
        {
            // Both curves are cut to the shorter x range so the point-wise minimum is taken only
            // where both are defined.
            var newMaxX = Math.Min(GetMaxX(), otherCurve.GetMaxX());

            var alteredCurveA = CutCurveAtMaxX(newMaxX);
            var alteredCurveB = GetCurveFromAccessor(otherCurve).CutCurveAtMaxX(newMaxX);

            // After synchronizing, both lists hold points at the same x values, so index i refers
            // to the same x in each list.
            var synchronized = alteredCurveA.SynchronizeCurves(alteredCurveB);

            var pointsCurveSyncA = synchronized.thisPoints;
            var pointsCurveSyncB = synchronized.otherPoints;
            var n = Math.Min(pointsCurveSyncA.Count, pointsCurveSyncB.Count);

            var result = new Curve2D();

            for (var i = 0; i < n; i++)
            {
                // When the curves cross between two neighbouring x values, the crossing point is
                // inserted so the lower envelope follows the crossing instead of cutting the
                // corner between the two minima.
                if (i > 0)
                {
                    var pIntersection = GetIntersectionPoint(pointsCurveSyncA[i - 1].X, pointsCurveSyncA[i].X,
                        pointsCurveSyncA[i - 1].Y, pointsCurveSyncA[i].Y, pointsCurveSyncB[i - 1].Y, pointsCurveSyncB[i].Y);

                    if (pIntersection != null)
                        result.Add(pIntersection);
                }

                // The lower of the two curves at each shared x forms the result.
                var y = Math.Min(pointsCurveSyncA[i].Y, pointsCurveSyncB[i].Y);
                result.Add(new CurvePoint2D(pointsCurveSyncA[i].X, y));
            }

            return result;
        }

        /// <summary>
        /// Returns the number of points this curve holds.
        /// </summary>
        /// <returns></returns>
        public int GetPointCount()
        {
            return _curvePoints.Count;
        }

        /// <summary>
        /// returns all points added to the curve.
        /// </summary>
        public List<CurvePoint2D> GetPoints()
        {
            // The live list is returned, not a copy. Changing it bypasses the ordering check and
            // leaves the cached minima and maxima stale.
            return _curvePoints;
        }

        /// <summary>
        /// returns coordinates of the points seperated into x and y values.
        /// </summary>
        public (double[] XValues, double[] YValues) ToArray()
        {
            var p_X = new double[_curvePoints.Count];
            var p_Y = new double[_curvePoints.Count];

            if (p_X != null && p_Y != null)
            {
                for (var i = 0; i < _curvePoints.Count; i++)
                {
                    p_X[i] = _curvePoints[i].X;
                    p_Y[i] = _curvePoints[i].Y;
                }
            }

            return (p_X, p_Y);
        }

        /// <summary>
        /// Returns the x value of the point with the maximum product of x and y.
        /// </summary>
        public double GetXWithMaxProductXY()
        {
            var xValue = 0.0;

            if (_curvePoints != null)
            {
                var maxProduct = 0.0;

                // The first point seeds the maximum, so all-negative products still yield a
                // point's x; an empty curve yields 0.
                if (1 <= _curvePoints.Count)
                {
                    maxProduct = _curvePoints[0].X * _curvePoints[0].Y;
                    xValue = _curvePoints[0].X;
                }

                foreach (CurvePoint2D pointCurrent in _curvePoints)
                {
                    double product = pointCurrent.X * pointCurrent.Y;
                    // Ties keep the earlier point because only a strictly greater product replaces
                    // it.
                    if (Compare.Double.IsGreater(product, maxProduct))
                    {
                        maxProduct = product;
                        xValue = pointCurrent.X;
                    }
                }
            }

            return xValue;
        }

        /// <summary>
        /// Returns the first falling point x value
        /// </summary>
        public double GetFirstFallingPointX()
        {
            // Comparison starts at y = 0, so a curve whose first y is negative counts as falling
            // at its first point.
            var pPrevious = new CurvePoint2D(0, 0);
            double pFirst = 0;

            foreach (var pCurrent in _curvePoints)
            {
                if (Compare.Double.IsLower(pCurrent.Y, pPrevious.Y))
                {
                    pFirst = pCurrent.X;
                    break;
                }

                pPrevious = pCurrent;
            }

            // An x of 0 or below cannot be told apart from "not found", so the method then returns
            // the maximum x.
            return Compare.Double.IsGreater(pFirst, 0.0) ? pFirst : GetMaxX();
        }

        /// <summary>
        /// Adds points to the end of curve.
        /// </summary>
        /// <param name="point"></param>
        public void AddPoint(CurvePoint2D point)
        {
            Add(point);
        }

        /// <summary>
        /// Adds a point to the end of curve.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        public void AddPoint(double x, double y)
        {
            Add(new CurvePoint2D(x, y));
        }

        /// <summary>
        /// Adds corrected points to the end of curve. If the new point is above the given upper bound, a new point on the
        /// upper bound is added and the curve stops accepting new points.
        /// Points must be added in ascending manner.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="xLowerBound"></param>
        /// <param name="xUpperBound"></param>
        /// <param name="corrFactorHorizontal"></param>
        /// <param name="corrFactorVertical"></param>
        /// <returns>lock the curve.</returns>
        public bool AddPoint(double x, double y, double xLowerBound, double xUpperBound,
            double corrFactorHorizontal = 1, double corrFactorVertical = 1)
        {
            // Returns the lock state, so the caller can stop feeding points once the upper bound
            // has been reached.
            var size = _curvePoints.Count;
            var xCorrected = x * corrFactorHorizontal;
            var yCorrected = y * corrFactorVertical;

            if (size == 0)
                AddFirstPoint(xLowerBound, xUpperBound, xCorrected, yCorrected);
            else
                AddPoint(xUpperBound, size, xCorrected, yCorrected);

            // The uncorrected call's corrected values are kept even if the point was dropped, so
            // the next first-point attempt can interpolate across the lower bound.
            _previousX = xCorrected;
            _previousY = yCorrected;
            return _isLocked;
        }

        #region Private Methods

        private void AddPoint(double xUpperBound, int currentPosition, double xCorrected, double yCorrected)
        {
            // Crossing the upper bound adds an interpolated point exactly at the bound between the
            // last stored point and the new one, then locks the curve. For example, last (4, 8),
            // new (6, 12) and bound 5 give (5, 10).
            if (Compare.Double.IsLower(xUpperBound, xCorrected))
            {
                var yInterpolate = SZMath.Interpolate_Linear(
                    _curvePoints[currentPosition - 1].X,
                    _curvePoints[currentPosition - 1].Y, xCorrected, yCorrected, xUpperBound);
                Add(new CurvePoint2D(xUpperBound, yInterpolate));
                _isLocked = true;
            }
            else if (Compare.Double.IsEqual(xUpperBound, xCorrected))
            {
                Add(new CurvePoint2D(xUpperBound, yCorrected));
                _isLocked = true;
            }
            else
            {
                // Once locked, further points are silently ignored; Add would drop them anyway.
                if (!_isLocked)
                    Add(new CurvePoint2D(xCorrected, yCorrected));
            }
        }

        private void AddFirstPoint(double xLowerBound, double xUpperBound, double xCorrected, double yCorrected)
        {
            // The first point overshooting the upper bound interpolates from the previous call's
            // values, which are 0 and 0 if nothing came before.
            if (Compare.Double.IsLower(xUpperBound, xCorrected))
            {
                var yInterpolate = SZMath.Interpolate_Linear(_previousX, _previousY, xCorrected, yCorrected, xUpperBound);
                Add(new CurvePoint2D(xUpperBound, yInterpolate));
                _isLocked = true;
            }
            else if (Compare.Double.IsEqual(xLowerBound, xCorrected))
            {
                Add(new CurvePoint2D(xLowerBound, yCorrected));
            }
            else if (_previousAdded && Compare.Double.IsLower(_previousX, xLowerBound))
            {
                var yInterpolate = SZMath.Interpolate_Linear(_previousX, _previousY, xCorrected, yCorrected, xLowerBound);
                Add(new CurvePoint2D(xLowerBound, yInterpolate));
                Add(new CurvePoint2D(xCorrected, yCorrected));
            }
            else if (!Compare.Double.IsGreater(xLowerBound, xCorrected))
            {
                Add(new CurvePoint2D(xCorrected, yCorrected));
            }

            // Marks that a first value has been seen, even if it was rejected, so the lower-bound
            // interpolation only uses real earlier input.
            _previousAdded = true;
        }


        /// <summary>
        /// Adds a point to the end of curve
        /// </summary>
        /// <param name="point"></param>
        private void Add(CurvePoint2D point)
        {
            if (true == _isLocked)
                return;

            // Equal x values are allowed, so vertical steps and duplicates are possible. A lower x
            // throws, which keeps the ascending order that every lookup relies on.
            if (_curvePoints.Count != 0 && Compare.Double.IsLower(point.X, _curvePoints[_curvePoints.Count - 1].X))
                throw new ArgumentException("X value is lower than last existing point. " +
                                            "CurvePoints must be added in ascending order.");

            var pXLower = false;
            var pXUpper = false;

            if (0 == _curvePoints.Count)
            {
                _minimumX = _maximumX = point.X;
                pXLower = true;
                pXUpper = true;
                _minimumY = _maximumY = point.Y;
            }
            else
            {
                // Because of the ascending check, only the maximum x can grow after the first
                // point. The minimum branch is kept for consistency.
                if (point.X < _minimumX)
                {
                    _minimumX = point.X;
                    pXLower = true;
                }

                if (point.X > _maximumX)
                {
                    _maximumX = point.X;
                    pXUpper = true;
                }

                if (point.Y < _minimumY)
                    _minimumY = point.Y;

                if (point.Y > _maximumY)
                    _maximumY = point.Y;
            }

            // The rounded bounds are recomputed only when the matching extreme changes. The
            // lookups compare caller values against them.
            if (pXLower)
                (_minimumX_minimumSignificance, _) = _minimumX.RoundToSigDigits(3);

            if (pXUpper)
                (_maximumX_minimumSignificance, _) = _maximumX.RoundToSigDigits(3);

            _curvePoints.Add(point);
        }

        private Curve2D GetCurveFromAccessor(ICurve2DAccessor curve2DAccessor)
        {
            // A Curve2D is used directly rather than copied; the others are rebuilt point by point
            // so that the ordering check applies.
            if (curve2DAccessor is Curve2D curve2D)
                return curve2D;

            var points = curve2DAccessor.GetPoints();
            var newCurve2D = new Curve2D(curve2DAccessor.GetPointCount());

            foreach (var point in points)
                newCurve2D.Add(point);

            return newCurve2D;
        }

        /// <summary>
        /// Adds the points of the other curve to both, this and other curves.
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        private (List<CurvePoint2D> thisPoints, List<CurvePoint2D> otherPoints) SynchronizeCurves(ICurve2DAccessor other)
        {
            var newPointsThis = new List<CurvePoint2D>(_curvePoints);
            var newPointsOther = new List<CurvePoint2D>(other.GetPoints());

            // Each list receives interpolated points at the other list's x values. The second pass
            // also sees points added by the first, so both lists end up sharing the same x set
            // inside the common range.
            SynchronizeOneCurve(newPointsThis, newPointsOther);
            SynchronizeOneCurve(newPointsOther, newPointsThis);

            return (newPointsThis, newPointsOther);
        }

        private static void SynchronizeOneCurve(IList<CurvePoint2D> thisPoints, List<CurvePoint2D> otherPoints)
        {
            if (thisPoints == null || otherPoints == null)
                return;

            if (thisPoints.Count == 0 || otherPoints.Count == 0)
                return;

            var pointsToAdd = new List<CurvePoint2D>();
            // Points below the later of the two start values are skipped, because the other curve
            // has no data there to interpolate from.
            var minX = Compare.Double.IsLowerOrEqual(thisPoints[0].X, otherPoints[0].X) ? otherPoints[0].X : thisPoints[0].X;

            var idxOther = 0;

            foreach (var point in thisPoints)
            {
                if (!Compare.Double.IsLower(point.X, minX))
                {
                    idxOther = AddPointInOtherCurve(otherPoints, idxOther, point, pointsToAdd);
                }
            }

            otherPoints.AddRange(pointsToAdd);
            // The comparer never returns 0, so the order among equal x values is not defined; the
            // sort is only relied on for ascending x.
            otherPoints.Sort((pFirst, pSecond) => Compare.Double.IsLower(pFirst.X, pSecond.X) ? -1 : 1);
        }

        private static int AddPointInOtherCurve(IReadOnlyList<CurvePoint2D> otherPoints, int idxOther,
            CurvePoint2D point, IList<CurvePoint2D> pointsToAdd)
        {
            for (; idxOther < otherPoints.Count; idxOther++)
            {
                // Advances to the first point at or beyond point.X. The last index is never
                // skipped, so x values beyond the other curve extrapolate from its last segment.
                if (Compare.Double.IsLower(otherPoints[idxOther].X, point.X) && idxOther != otherPoints.Count - 1)
                    continue;

                // Exact x matches need no new point. Index 0 is skipped, so a point lying before
                // the other curve's first point is not added.
                if (!(Compare.Double.IsEqual(otherPoints[idxOther].X, point.X)) && idxOther > 0)
                {
                    // The index steps back to the left point of the bracketing segment, and the
                    // next search resumes from there, keeping the whole pass linear.
                    idxOther--;
                    var y = SZMath.Extrapolate_Linear_Y(otherPoints[idxOther].X, otherPoints[idxOther].Y,
                        otherPoints[idxOther + 1].X, otherPoints[idxOther + 1].Y, point.X);

                    // Extrapolated y values are clamped at zero, so the synthetic points never go
                    // negative.
                    y = Math.Max(y, 0.0);
                    pointsToAdd.Add(new CurvePoint2D(point.X, y));
                }

                break;
            }

            return idxOther;
        }

        internal static CurvePoint2D? GetIntersectionPoint(double xLeft, double xRight, double yLeftPointCurveA,
            double yRightPointCurveA, double yLeftPointCurveB, double yRightPointCurveB)
        {
            // A non-negative product of the two differences means the curves do not strictly
            // change order within the interval, so there is no crossing; touching at an end counts
            // as no crossing.
            if (Compare.Double.IsGreaterOrEqual((yLeftPointCurveA - yLeftPointCurveB) * (yRightPointCurveA - yRightPointCurveB),
                0.0))
            {
                return null;
            }

            // dX cannot be zero here, because equal x with a sign change in the differences is
            // impossible when both ends share the same x.
            var dX = xRight - xLeft;
            var dYCurveA = (yRightPointCurveA - yLeftPointCurveA) / dX;
            var dYCurveB = (yRightPointCurveB - yLeftPointCurveB) / dX;

            // Horizontal distance from xLeft at which the two linear segments meet. For example, A
            // from 0 to 4 and B from 2 to 0 over dX = 2 give a factor of 2/3 and the point (xLeft
            // + 2/3, 4/3).
            var factor = (yLeftPointCurveA - yLeftPointCurveB) / (dYCurveB - dYCurveA);

            var intersectionPoint =
                new CurvePoint2D(xLeft + factor, yLeftPointCurveA + factor * dYCurveA);

            return intersectionPoint;
        }

        #endregion

        /// <summary>
        /// Removes all left and right adjacent points that have the same y value, 
        /// except the the first, middle, and last point.
        /// This is intended to reduce the number of points by removing points on a
        /// horizontal line which are a result of extrapolating.
        /// </summary>
        /// <returns></returns>
        public ICurve2DAccessor RemoveRedundantPoints()
        {
            var pNewPoints = new List<CurvePoint2D>();

            // An empty curve throws here; a single point is added twice, as both first and last.
            pNewPoints.Add(_curvePoints[0]);
            var y = _curvePoints[0].Y;

            for (int i = _curvePoints.Count - 1, j = 1; j < i;j++)
            {
                var pCurrent = _curvePoints[j];
                var pNext = _curvePoints[j + 1];

                // A point is dropped only when its left neighbour and its right neighbour both
                // share its y, so both ends of every flat run remain.
                if (!(Compare.Double.IsEqual(pCurrent.Y, y) && (Compare.Double.IsEqual(pNext.Y, pCurrent.Y))))
                {
                    pNewPoints.Add(pCurrent);
                }

                // y tracks the original previous point, not the last kept one, so the comparison
                // always uses true neighbours.
                y = pCurrent.Y;
            }

            pNewPoints.Add(_curvePoints[_curvePoints.Count - 1]);
            _curvePoints.Clear();
            _curvePoints.AddRange(pNewPoints);

            return this;
        }

        /// <summary>
        /// Removes all left and right adjacent points that have the same y value, 
        /// except the the first, middle, and last point.
        /// This is intended to reduce the number of points by removing points on a
        /// horizontal line which are a result of extrapolating.
        /// </summary>
        /// <returns></returns>
        public ICurve2DAccessor RemoveRedundantPoints(double equalityDelta)
        {
            var pNewPoints = new List<CurvePoint2D>();

            pNewPoints.Add(_curvePoints[0]);
            var y = _curvePoints[0].Y;

            for (int i = _curvePoints.Count - 1, j = 1; j < i; j++)
            {
                var pCurrent = _curvePoints[j];
                var pNext = _curvePoints[j + 1];

                // Unlike the overload above, y only moves when a point is kept. A slow drift
                // smaller than equalityDelta per step is therefore measured against the last kept
                // point, so the drift cannot add up unnoticed.
                if ((pCurrent.Y - y > equalityDelta) || (y - pCurrent.Y > equalityDelta) || (pNext.Y - y > equalityDelta) || (y - pNext.Y > equalityDelta))
                {
                    pNewPoints.Add(pCurrent);
                    y = pCurrent.Y;
                }


            }

            pNewPoints.Add(_curvePoints[_curvePoints.Count - 1]);
            _curvePoints.Clear();
            _curvePoints.AddRange(pNewPoints);

            return this;
        }

        /// <summary>
        /// Makes a copy of this instance which shares the list of points.
        /// </summary>
        /// <returns>Copy of this instance.</returns>
        public ICurve2DAccessor Clone()
        {
            return new Curve2D(this);
        }

        /// <summary>
        /// Checks two instances for value integrity.
        /// </summary>
        /// <param name="obj">The other instance, if null, false is returned</param>
        /// <returns>true if values are equal, false if otherwise</returns>
        public override bool Equals(object obj)
        {
            // Reference equality short-circuits, which also covers clones, since they share the
            // same list.
            if (this == obj)
                return true;

            Curve2D pOtherCurve2D = obj as Curve2D;

            if (pOtherCurve2D == null)
                return false;

            // Bounds and lock state are compared as well, so two curves with the same points can
            // still differ by how they were built.
            if (!this._curvePoints.SequenceEqualSafe(pOtherCurve2D._curvePoints))
                return false;

            if (!Compare.Double.IsEqual(this._minimumX, pOtherCurve2D._minimumX))
                return false;

            if (!Compare.Double.IsEqual(this._maximumX, pOtherCurve2D._maximumX))
                return false;

            if (!Compare.Double.IsEqual(this._minimumX_minimumSignificance, pOtherCurve2D._minimumX_minimumSignificance))
                return false;

            if (!Compare.Double.IsEqual(this._maximumX_minimumSignificance, pOtherCurve2D._maximumX_minimumSignificance))
                return false;

            if (!Compare.Double.IsEqual(this._minimumY, pOtherCurve2D._minimumY))
                return false;

            if (!Compare.Double.IsEqual(this._maximumY, pOtherCurve2D._maximumY))
                return false;

            if (this._isLocked != pOtherCurve2D._isLocked)
                return false;

            if (!Compare.Double.IsEqual(this._previousX, pOtherCurve2D._previousX))
                return false;

            if (!Compare.Double.IsEqual(this._previousY, pOtherCurve2D._previousY))
                return false;

            return true;
        }

        /// <summary>
        /// Calculates the hash code for this instance based on the values of all its public and private members.
        /// </summary>
        /// <returns>The hash code.</returns>
        public override int GetHashCode()
        {
            var pResult = 0;

            if (_curvePoints != null)
            {
                var pPointsHashCode = 0;

                foreach (CurvePoint2D p in _curvePoints)
                    pPointsHashCode += p.GetHashCode();


                pResult += pPointsHashCode;
            }

            // Reads through the obsolete accessors return the same fields. Addition makes the hash
            // independent of point order, and Equals still checks the order.
            pResult += MinimumX.GetHashCode();
            pResult += MaximumX.GetHashCode();
            pResult += MinimumX_minimumSignificance.GetHashCode();
            pResult += MaximumX_minimumSignificance.GetHashCode();
            pResult += MinimumY.GetHashCode();
            pResult += MaximumY.GetHashCode();
            pResult += IsLocked.GetHashCode();
            pResult += PreviousX.GetHashCode();
            pResult += PreviousY.GetHashCode();

            return pResult;
        }
    }
}
