/*
 * Carries the result of a cable current check: the ambient temperature, the cable's maximum
 * current, the relevant motor and converter currents, and the validation verdict, all set once in
 * the constructor and read-only afterwards.
 */
using Shared.Common.DomainModel.Commons.Enums;
using Siemens.Sizer.Significance;

namespace Shared.Cable.DomainModel.ConnectionSelection.Power
{
    public class CurrentCheckDetails
    {
        /// <summary>
        /// Stores each argument as given, with no checks, so null values are accepted.
        /// </summary>
        public CurrentCheckDetails(SZDouble? environmentTemperature, SingleDetailInfo maxCurrentCable,
            SingleDetailInfo relevantMotorCurrent, SingleDetailInfo relevantConverterCurrent,
            ValidationResult validationResult)
        {
            EnvironmentTemperature = environmentTemperature;
            MaxCurrentCable = maxCurrentCable;
            RelevantMotorCurrent = relevantMotorCurrent;
            RelevantConverterCurrent = relevantConverterCurrent;
            ValidationResult = validationResult;
        }

        /// <summary>
        /// Nullable, so a check can be reported without an ambient temperature.
        /// </summary>
        public SZDouble? EnvironmentTemperature { get; }
        public SingleDetailInfo MaxCurrentCable { get; }
        public SingleDetailInfo RelevantMotorCurrent { get; }
        public SingleDetailInfo RelevantConverterCurrent { get; }
        public ValidationResult ValidationResult { get; }
    }
}
