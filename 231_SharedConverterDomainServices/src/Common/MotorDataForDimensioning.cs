/*
 * Bundles what converter dimensioning needs to know about a motor: its currents, its data and an
 * optional required maximum output frequency. The constructor stores the three arguments as
 * readonly fields without null checks, so callers must check them before use.
 */
using Shared.Converter.DomainServices.Interfaces.Common;

namespace Shared.Converter.DomainServices.Common
{
    public class MotorDataForDimensioning
    {
        /// <summary>
        /// current data of motor
        /// </summary>
        public readonly MotorCurrentsForConverterDimensioning MotorCurrentsForFreqConvDimensioning;

        /// <summary>
        /// Data of motor
        /// </summary>
        public readonly MotorDataForFreqConvDimensioning MotorDataForFreqConvDimensioning;

        /// <summary>
        /// Null when no maximum output frequency is required.
        /// </summary>
        public readonly double? RequiredMaximumOutputFrequency;
        public MotorDataForDimensioning(MotorCurrentsForConverterDimensioning motorCurrentsForFreqConvDimensioning, MotorDataForFreqConvDimensioning motorDataForFreqConvDimensioning, double? requiredMaximumOutputFrequency)
        {
            this.MotorCurrentsForFreqConvDimensioning = motorCurrentsForFreqConvDimensioning;
            this.MotorDataForFreqConvDimensioning = motorDataForFreqConvDimensioning;
            this.RequiredMaximumOutputFrequency = requiredMaximumOutputFrequency;
        }
    }
}
