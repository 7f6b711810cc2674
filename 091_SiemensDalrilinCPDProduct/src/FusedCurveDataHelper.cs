using System.Collections.Generic;
using Siemens.Dalrilin.CableDimensioning.Common;
using Siemens.Dalrilin.CableDimensioning.Common.Exceptions;
using Siemens.Dalrilin.CableDimensioning.Helpers;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CurveDataLib.Common;

namespace Siemens.Dalrilin.CPD.Product
{

    public static class FusedCurveDataHelper
    {
        /// <summary>
        /// Calculate the equal time stamp of shortcir with "GetShortCircuitTrippingCurrent" method's return value as input, based on interpolation, then we can get the time stamp.
        /// </summary>
        /// <param name="curveData">The curve containing shortcircuit currents, the x axle is time stap, y axle is current.</param>
        /// <param name="searchedTimeStamp">The time stamp to search at the curve.</param>
        /// <returns>The matching current at searched time stamp.</returns>
        public static double? GetShortCircuitTripCurrentByInterpolation(DataPoints curveData, double searchedTimeStamp)
        {
            ArgumentValidator.AssertNotNull(curveData, nameof(curveData));

            // Ey holds the time stamps and Ex the currents, so the snapped time is looked up on Ey
            // and its index is reused on Ex.
            double index = curveData.Get_Closest_Value_From_Ey(searchedTimeStamp);
            // IndexOf finds the first equal entry, so a repeated time stamp on the curve always
            // resolves to its earliest occurrence.
            int currentIndex = curveData.Ey.IndexOf(index);

            List<double> yValues = new List<double>();
            List<double> xValues = new List<double>();

            // At either end of the curve only one neighbour exists, so two nodes are taken; in the
            // middle both neighbours give three nodes. A curve with fewer than two points fails on
            // the index access.
            if (currentIndex == 0)
            {
                double yvalue2 = curveData.Ey[currentIndex + 1];
                double yvalue1 = curveData.Ey[currentIndex];
                double xvalue2 = curveData.Ex[currentIndex + 1];
                double xvalue1 = curveData.Ex[currentIndex];
                // Nodes go in descending index order; the interpolation library receives times as
                // its x values and currents as its y values, reversing the curve's own axes.
                yValues.Add(yvalue2);
                yValues.Add(yvalue1);
                xValues.Add(xvalue2);
                xValues.Add(xvalue1);
            }
            else if (currentIndex == curveData.Ey.Count - 1)
            {
                double yvalue2 = curveData.Ey[currentIndex - 1];
                double yvalue1 = curveData.Ey[currentIndex];
                double xvalue2 = curveData.Ex[currentIndex - 1];
                double xvalue1 = curveData.Ex[currentIndex];
                yValues.Add(yvalue1);
                yValues.Add(yvalue2);
                xValues.Add(xvalue1);
                xValues.Add(xvalue2);
            }
            else
            {
                double yvalue3 = curveData.Ey[currentIndex + 1];
                double yvalue2 = curveData.Ey[currentIndex];
                double yvalue1 = curveData.Ey[currentIndex - 1];
                double xvalue3 = curveData.Ex[currentIndex + 1];
                double xvalue2 = curveData.Ex[currentIndex];
                double xvalue1 = curveData.Ex[currentIndex - 1];
                yValues.Add(yvalue3);
                yValues.Add(yvalue2);
                yValues.Add(yvalue1);
                xValues.Add(xvalue3);
                xValues.Add(xvalue2);
                xValues.Add(xvalue1);
            }

            // The library is called with time as x, so the result is a current read off at the
            // searched time.
            Interpolation interpolator = new LinearInterpolation(
                new InterpolationNodes(yValues.ToArray(), xValues.ToArray(), null));
            double? matchedCurrent = interpolator.Interpolate(searchedTimeStamp);
            return matchedCurrent;
        }

        /// <summary>
        /// Calculate the equal time stamp of shortcir with "GetShortCircuitTrippingCurrent" method's return value as input, based on interpolation, then we can get the matched value.
        /// </summary>
        /// <param name="ratedCurrentOfProtectionDevice">The rated current of "Protection device".</param>
        /// <param name="curveData">The curve containing shortcircuit currents, the x axle is time stap, y axle is current.</param>
        /// <param name="searchedTimeStamp">The time stamp to search at the curve.</param>
        /// <returns>The nullable matching current at searched time stamp.</returns>
        public static double? GetShortCircuitTripCurrentByInterpolation(double ratedCurrentOfProtectionDevice, DataPoints curveData, double searchedTimeStamp)
        {
            // A missing curve gives null here instead of the exception the single-curve overload
            // raises.
            if (curveData is null) return null;
            var matchingCurrent = GetShortCircuitTripCurrentByInterpolation(curveData, searchedTimeStamp);
            if (matchingCurrent != null)
                return matchingCurrent * ratedCurrentOfProtectionDevice;
            else
                return null;
        }

        /// <summary>
        /// Calculate the equal time stamp of shortcir with "GetShortCircuitTrippingCurrent" method's return value as input, based on closest value, then we can get the matched value.
        /// </summary>
        /// <param name="curveData">The curve containing shortcircuit currents, the x axle is time stap, y axle is current.</param>
        /// <param name="searchedTimeStamp">The time stamp to search at the curve.</param>
        /// <returns>The matching current at searched time stamp.</returns>
        public static double GetShortCircuitTripCurrentByClosestsValue(DataPoints curveData, double searchedTimeStamp)
        {
            if (curveData is null)
            {
                throw new CableDimensioningException();
            }

            // -1 marks "no match" because valid time stamps are non-negative.
            double time = -1;
            // The scan runs from the last entry backwards and stops at the first time that equals
            // the searched time or lies just below it, with the previous entry above it.
            for (int i = curveData.Ey.Count - 1; i >= 0; i--)
            {
                if (i > 0)
                {
                    var timeCurrent0 = curveData.Ey[i];
                    var timeCurrent1 = curveData.Ey[i - 1];

                    var isEqual = timeCurrent0.IsEqual(searchedTimeStamp);
                    var isLower = timeCurrent0.IsLower(searchedTimeStamp);
                    var isHigher = timeCurrent1.IsGreater(searchedTimeStamp);

                    if (isEqual || (isLower && isHigher))
                    {
                        time = curveData.Ey[i];
                        break;
                    }
                }
                else
                {
                    var timeCurrent0 = curveData.Ey[i];

                    var isEqual = timeCurrent0.IsEqual(searchedTimeStamp);
                    var isLower = timeCurrent0.IsLower(searchedTimeStamp);

                    if (isEqual || isLower)
                    {
                        time = curveData.Ey[i];
                        break;
                    }
                }
            }

            // A searched time that sits above every entry leaves no match and is reported as an
            // exception, not a default value.
            if (time.IsEqual(-1))
            {
                throw new CableDimensioningException();
            }

            // The current is returned as it stands on the curve, unscaled and without
            // interpolation.
            int indexOfMatchingEntryOnX = curveData.Ey.IndexOf(time);

            return curveData.Ex[indexOfMatchingEntryOnX];
        }
    }
}
