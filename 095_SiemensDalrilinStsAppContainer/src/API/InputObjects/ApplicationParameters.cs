/*
 * Immutable holder for application parameters as raw strings. StartWithCurrentLimiting works as a
 * flag: AppInterface forwards RelativeStartingCurrentLimit unless the flag is exactly "false".
 * ConsoleInterface lower-cases the flag before construction, so "False" matches.
 */
using Siemens.Dalrilin.Sts.AppContainer.API.Model.Enums;

namespace Siemens.Dalrilin.Sts.AppContainer.API.InputObjects
{
    public class ApplicationParameters
    {
        public string StartWithCurrentLimiting { get; }
        public string StartingVoltage { get; }
        public string RampUpTime { get; }
        public string RelativeStartingCurrentLimit { get; }

        public ApplicationParameters(
            string startWithCurrentLimiting,
            string startingVoltage,
            string rampUpTime,
            string relativeStartingCurrentLimit)
        {
            StartWithCurrentLimiting = startWithCurrentLimiting;
            StartingVoltage = startingVoltage;
            RampUpTime = rampUpTime;
            RelativeStartingCurrentLimit = relativeStartingCurrentLimit;
        }
    }
}
