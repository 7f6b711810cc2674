/*
 * Measures how close load points come to a maximum torque-over-speed curve, as a percentage of the
 * curve torque at each point's absolute speed. One overload hands segment preparation and
 * evaluation to PrepareSegmentsForChecks and UtilizationCalculator; the other merges up to four
 * point lists, sorts them by descending absolute speed and walks the curve backwards, keeping the
 * highest percentage and the point that produced it. A result built from null, -1 and null is
 * returned when the curve is missing or cannot supply a positive torque.
 */
using Shared.Common.DomainModel.Commons.Curves;
using Shared.Common.DomainModel.Commons.Load;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainServices.SortAndReduceSegments;
using Shared.Motor.DomainServices.UtilizationCalculation;

using System;
using System.Collections.Generic;

using Shared.Motor.DomainServices;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Siemens.Sizer.Significance;
using Compare = Siemens.Sizer.Significance.Compare;


namespace Shared.Motor.DomainServices.MaxLoadCalculations
{
   public static class MaxLoadCalculator
   {
      #region Public interface

      public static Utilization CalculateUtilizationOfMaxPossibleLoad(ICurve2DAccessor maxCurveAccessor, IEnumerable<ILoadPoint4MaxValues> loadPoints)
      {
         // Null load points leave loadSegments null, and it is passed to CalculateMaxUtilization
         // as such.
         List<Segment> loadSegments = null;
         if (loadPoints != null)
         {
            loadSegments = PrepareSegmentsForChecks.SortAndReduceSegmentsToMaxTorquePerRotationalSpeedDescending(loadPoints);
         }

         var utilCal = new UtilizationCalculator();
         var utilization = utilCal.CalculateMaxUtilization(maxCurveAccessor, loadSegments);
         return utilization;
      }

      public static Utilization CalculateUtilizationOfMaxPossibleLoad(ICurve2DAccessor maxCurveAccessor, IReadOnlyList<CurvePoint2D> relevantBaseLoadCurvePoints,
         IReadOnlyList<CurvePoint2D> relevantOverloadCurvePoints, IReadOnlyList<CurvePoint2D> additionalBaseLoadPoints, IReadOnlyList<CurvePoint2D> additionalOverloadCurvePoints)
      {
         if (maxCurveAccessor == null)
         {
            return new Utilization(null, -1, null);
         }

         List<CurvePoint2D> relevantLoadPoints = GetRelevantLoadPoints(relevantBaseLoadCurvePoints, relevantOverloadCurvePoints, additionalBaseLoadPoints, additionalOverloadCurvePoints);

         // With no points at all the result is 0% at a zero-speed, zero-torque segment rather than
         // the null-valued result.
         var utilization = new Utilization(0.0, 0, new Segment { RotationalSpeed = 0.0, Torque = 0.0 });
         if (relevantLoadPoints.Count > 0)
         {
            utilization = GetUtilization(relevantLoadPoints, maxCurveAccessor);
         }

         return utilization;
      }

      private static Utilization GetUtilization(List<CurvePoint2D> relevantLoadPoints, ICurve2DAccessor maxCurveAccessor)
      {
         double maxUtilization = 0.0;
         double torque4MaxUtilization = 0.0;
         double speed4MaxUtilization = 0.0;
      
         // The index starts at the curve's last point and is passed in and written back by each
         // lookup, so each call starts from the index the previous one returned; the descending
         // sort puts the points in the order of this backwards walk.
         int maxPointIndex = maxCurveAccessor.GetPointCount() - 1;
         relevantLoadPoints.Sort(SortSegmentsByRevolutionDescending);
         foreach (var loadPoint in relevantLoadPoints)
         {
            double maxTorqueAtRotationalSpeed;
            if (!maxCurveAccessor.TryGetYFromXReverse(Math.Abs(loadPoint.X), Math.Abs(loadPoint.X), maxPointIndex, out maxPointIndex, out maxTorqueAtRotationalSpeed))
            {
               return new Utilization(null, -1, null);
            }
            // A curve torque of zero or below would make the percentage meaningless or divide by
            // zero, so the whole evaluation returns the null-valued result.
            if (0.0 >= maxTorqueAtRotationalSpeed)
            {
               return new Utilization(null, -1, null);
            }
            // E.g. load torque -30 at speed -1500 against curve torque 60 at 1500 gives 50%.
            var utilization = Math.Abs(loadPoint.Y)/ maxTorqueAtRotationalSpeed * 100;
            // Greater-or-equal means that among equal percentages the later point in sorted order,
            // with lower absolute speed, is reported.
            if (Compare.Double.IsGreaterOrEqual(utilization, maxUtilization))
            {
               maxUtilization = utilization;
               speed4MaxUtilization = loadPoint.X;
               torque4MaxUtilization = loadPoint.Y;
            }
         }
         return new Utilization(maxUtilization, 0, new Segment { RotationalSpeed = speed4MaxUtilization, Torque = torque4MaxUtilization });
      }

      /// <summary>
      /// Concatenates the four lists in this order, skipping null or empty ones; duplicate points
      /// are kept.
      /// </summary>
      private static List<CurvePoint2D> GetRelevantLoadPoints(IReadOnlyList<CurvePoint2D> relevantBaseLoadCurvePoints, IReadOnlyList<CurvePoint2D> relevantOverloadCurvePoints, IReadOnlyList<CurvePoint2D> additionalBaseLoadPoints, IReadOnlyList<CurvePoint2D> additionalOverloadCurvePoints)
      {
         var relevantLoadPoints = new List<CurvePoint2D>();
         if (relevantBaseLoadCurvePoints != null && relevantBaseLoadCurvePoints.Count > 0)
         {
            relevantLoadPoints.AddRange(relevantBaseLoadCurvePoints);
         }
         if (relevantOverloadCurvePoints != null && relevantOverloadCurvePoints.Count > 0)
         {
            relevantLoadPoints.AddRange(relevantOverloadCurvePoints);
         }
         if (additionalBaseLoadPoints != null && additionalBaseLoadPoints.Count > 0)
         {
            relevantLoadPoints.AddRange(additionalBaseLoadPoints);
         }
         if (additionalOverloadCurvePoints != null && additionalOverloadCurvePoints.Count > 0)
         {
            relevantLoadPoints.AddRange(additionalOverloadCurvePoints);
         }

         return relevantLoadPoints;
      }

      /// <summary>
      /// Comparison for List.Sort: a larger absolute X sorts first and X values equal under
      /// Compare.Double give 0, so the sign of speed is ignored.
      /// </summary>
      internal static int SortSegmentsByRevolutionDescending<TSegment>(TSegment first, TSegment second)
         where TSegment : CurvePoint2D
      {
         if (Compare.Double.IsEqual(Math.Abs(first.X), Math.Abs(second.X)))
         {
            return 0;
         }
         if (Compare.Double.IsLower(Math.Abs(first.X), Math.Abs(second.X)))
         {
            return 1;
         }
         return -1;
      }
      #endregion
   }
}
