/*
 * Generates evenly spaced values between two ends, both ends included, using a step of (to - from)
 * / (count - 1); from 0 to 10 with five values gives 0, 2.5, 5, 7.5, 10.
 */
using System;
using System.Collections.Generic;

namespace Shared.Motor.DomainServices.ThermalModel.Common
{
    public static class Linspace
    {
        public static List<double> MakeValues(double from, double to, int numberValues)
        {
            // With fewer than two values the step would divide by zero or by a negative count.
            if (numberValues < 2 )
            {
                throw new ArgumentOutOfRangeException(nameof(numberValues), "At least 2 requested values expected.");
            }

            var values = new List<double>(numberValues);
            
            var delta = (to - from) / (numberValues - 1);

            for (var i = 0; i < numberValues; i++)
            {
                values.Add(from + i * delta);
            }

            return values;
        }
    }
}
