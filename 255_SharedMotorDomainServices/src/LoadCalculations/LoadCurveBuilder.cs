/*
 * Converts maximum-value load points into an envelope curve of absolute speed and torque, with
 * torque rounded to three significant digits and consecutive repeats dropped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Siemens.Sizer.Significance;
using Compare = Siemens.Sizer.Significance.Compare;

namespace Shared.Motor.DomainServices.LoadCalculations;

public static class LoadCurveBuilder
{
    public static List<CurvePoint2D> GetEnvelopeCurve(IEnumerable<Shared.Common.DomainModel.Commons.Load.ILoadPoint4MaxValues> loadPoints4MaxValues)
    {
        if (loadPoints4MaxValues == null)
        {
            return null;
        }
        return RoundAndReduceList(loadPoints4MaxValues);
    }

    private static List<CurvePoint2D> RoundAndReduceList(IEnumerable<Shared.Common.DomainModel.Commons.Load.ILoadPoint4MaxValues> loadPoints4MaxValues)
    {
        // Stays null when the input is empty, so both null and empty input give null rather than
        // an empty list.
        List<CurvePoint2D> reducedList = null;

        List<Shared.Common.DomainModel.Commons.Load.ILoadPoint4MaxValues> helpLoadPoints4MaxValues =
            loadPoints4MaxValues.ToList();

        if (helpLoadPoints4MaxValues.Any())
        {
            reducedList = new List<CurvePoint2D>();
            // Seeding with double.MaxValue lets the first point pass the duplicate test; only a
            // point equal to its direct predecessor is skipped, so repeats further apart are kept.
            double previousSpeed = double.MaxValue;
            double previousTorque = double.MaxValue;
            foreach (Shared.Common.DomainModel.Commons.Load.ILoadPoint4MaxValues loadPoint in helpLoadPoints4MaxValues)
            {
                double speed = Math.Abs(loadPoint.WorkSpeed);
                // Rounding comes before the comparison, so torques such as 12.34 and -12.31 at the
                // same speed both give 12.3 and the second point is dropped.
                double torque = Math.Abs(Siemens.Sizer.Significance.Significance.RoundToSigDigits(loadPoint.WorkLoad, 3).Item1);

                if (Compare.Double.IsEqual(previousSpeed, speed) && Compare.Double.IsEqual(previousTorque, torque))
                {
                    continue;
                }

                previousSpeed = speed;
                previousTorque = torque;

                reducedList.Add(new CurvePoint2D(speed, torque));
            }
        }
        return reducedList;
    }
}
