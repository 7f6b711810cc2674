/*
 * Turns a switching count over a load duration in seconds into switchings per hour, and multiplies
 * a daily operating time by such a rate.
 */
namespace Shared.Motor.DomainServices.MotorCalculations
{
    public static class MotorOperatingCountCalculator
    {
        public static double GetOperatingFrequencyPerHour(double? totalLoadDuration, int totalSwitchingOperations)
        {
            var HourToSecs = 3600;
            double motorOperatingFrequency = 1.0;
            if (totalLoadDuration != null)
            {
                // Example: 10 operations over 1800 s give 10 / 1800 * 3600 = 20 per hour. The rate
                // is floored at 1.0, which is also the value when no duration is given.
                motorOperatingFrequency = totalSwitchingOperations / totalLoadDuration.Value * HourToSecs;
                if (motorOperatingFrequency < 1.0)
                {
                    motorOperatingFrequency = 1.0;
                }
            }

            return motorOperatingFrequency;
        }

        public static double GetSwitchingOperationsPerDay(int customDailyOperationTime, double operatingFrequency)
        {
            return customDailyOperationTime * operatingFrequency;
        }
    }
}
