/*
 * Declares a single yes-or-no check on a rotary motor and frequency converter pair.
 */
using Shared.Axis.DomainModel;
using Siemens.Sizer.Significance;

namespace Shared.Axis.DomainServices.Interfaces;

/// <summary>
/// Checks a rotary motor and frequency converter pair against the allowed combinations.
/// </summary>
public interface IAxisValidationChecks
{
    /// <summary>
    /// The caller passes in the combination list rather than this check reading it, so the caller
    /// decides which MotorFreqConvCombinationData rows apply; every SZDouble? argument may be null.
    /// </summary>
    bool CheckRotaryMotorFrequencyConverterCombination(int seriesIdRotaryMotor,
                                                       SZDouble? rotaryMotorRatedPower,
                                                       SZDouble? rotaryMotorShaftHeight,
                                                       int seriesIdFrequencyConverter,
                                                       SZDouble? frequencyConverterRatedPower,
                                                       string frequencyConverterFrameSize,
                                                       IReadOnlyList<MotorFreqConvCombinationData> combinations);
}
