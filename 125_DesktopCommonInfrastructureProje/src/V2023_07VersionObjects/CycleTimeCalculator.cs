/*
 * Maps a control method and a performance level to a cycle time value. The control method only
 * changes the result for the High and Low levels.
 */
namespace Desktop.Common.Infrastructure.ProjectMigration.V2023_07VersionObjects
{
    public static class CycleTimeCalculator
    {
        public static double CalculateCycleTime(CTVersionObjects.ControlMethod controlMethod, Shared.Common.DomainModel.Commons.Enums.PerformanceLevel performance)
        {
            // UNKNOWN is rejected up front, even for levels whose value ignores the control
            // method, such as Expert.
            if (controlMethod == CTVersionObjects.ControlMethod.UNKNOWN)
            {
                throw new ArgumentException("Unknown is not a valid option here for performance");
            }

            // High gives 125 with SC and 250 with any other method. Low gives 250 with SC and 500
            // otherwise. Any level outside the five listed throws.
            return performance switch
            {
                Shared.Common.DomainModel.Commons.Enums.PerformanceLevel.Expert => 62.5,
                Shared.Common.DomainModel.Commons.Enums.PerformanceLevel.High => GetMediumValue(controlMethod),
                Shared.Common.DomainModel.Commons.Enums.PerformanceLevel.Medium => 250,
                Shared.Common.DomainModel.Commons.Enums.PerformanceLevel.Low => GetXLowValue(controlMethod),
                Shared.Common.DomainModel.Commons.Enums.PerformanceLevel.Xlow => 500,
                _ => throw new ArgumentException("Unknown value for performance"),
            };
        }

        private static double GetXLowValue(CTVersionObjects.ControlMethod controlMethod)
        {
            // Only SC lowers this result; every other known control method falls through to 500.
            if (controlMethod == CTVersionObjects.ControlMethod.SC)
            {
                return 250;
            }

            return 500;
        }

        private static double GetMediumValue(CTVersionObjects.ControlMethod controlMethod)
        {
            if (controlMethod == CTVersionObjects.ControlMethod.SC)
            {
                return 125;
            }

            return 250;
        }
    }
}
