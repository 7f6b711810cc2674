/*
 * Three compile-time values: preferred section count 2048, MaxDeltaT 0.25 and TimeConvertFactor
 * 60.0.
 */
namespace Shared.Load.DomainModel.LoadCycle.Constants
{
    public static class DiscretizedLoadConstants
    {
        public const int PreferredNumberOfSections = 2048;
        public const double MaxDeltaT = 0.25;
        public const double TimeConvertFactor = 60.0;
    }
}
