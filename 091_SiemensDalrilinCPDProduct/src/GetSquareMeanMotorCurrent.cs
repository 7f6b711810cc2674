/*
 * Computes the square-mean motor current over one hour of starts and running as sqrt(((k·I)²·n·t +
 * I²·(3600·d − n·t)) / 3600); a zero in any input throws InvalidOperationException.
 */
using Siemens.Dalrilin.CableDimensioning.Helpers;
using Siemens.Dalrilin.CPD.Common;
using System;

namespace Siemens.Dalrilin.CPD.Product
{
    public static class GetSquareMeanMotorCurrent
    {
        public static double Get(double ratedCurrentMotor, int numOfStartsPerHour, double startingFactor, double startingTime, double factorMotorDutyCycle)
        {
            //Input validation
            if (ratedCurrentMotor.IsEqual(0) || numOfStartsPerHour.Equals(0) || startingTime.IsEqual(0) || startingFactor.IsEqual(0) || factorMotorDutyCycle.IsEqual(0))
            {
                throw new InvalidOperationException();
            }
            //calculate
            double calcStart = Math.Pow(startingFactor * ratedCurrentMotor, 2) * numOfStartsPerHour * startingTime;
            // Example: I 10 A, k 3, n 2, t 5 and d 1 give 9000 plus 359000; dividing by 3600 and
            // taking the root gives about 10.11 A.
            double calcOn = Math.Pow(ratedCurrentMotor, 2) * (3600 * factorMotorDutyCycle - numOfStartsPerHour * startingTime);
            return Math.Sqrt((calcStart + calcOn) / 3600);
        }
    }
}
