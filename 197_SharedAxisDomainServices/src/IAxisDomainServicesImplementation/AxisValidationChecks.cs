/*
 * Decides whether a rotary motor and a frequency converter may be combined, by searching a list of
 * combinations for one entry that matches both series ids and every attribute that entry
 * specifies.
 */
using Shared.Axis.DomainModel;
using Shared.Axis.DomainServices.Interfaces;
using Siemens.Sizer.Significance;

namespace Shared.Axis.DomainServices.IAxisDomainServicesImplementation;

public class AxisValidationChecks : IAxisValidationChecks
{
    public bool CheckRotaryMotorFrequencyConverterCombination(int seriesIdRotaryMotor,
                                                              SZDouble? rotaryMotorRatedPower,
                                                              SZDouble? rotaryMotorShaftHeight,
                                                              int seriesIdFrequencyConverter,
                                                              SZDouble? frequencyConverterRatedPower,
                                                              string frequencyConverterFrameSize,
                                                              IReadOnlyList<MotorFreqConvCombinationData> combinations )
    {
        // A null or empty list holds no entry to match, so the pair is rejected.
        if ( combinations is null || combinations.Count == 0 )
            return false;

        var result = false;
        
        foreach ( var motorFrequencyConverterGetFixCombination in combinations )
        {
            if ( seriesIdRotaryMotor != motorFrequencyConverterGetFixCombination.MotorSeriesId || seriesIdFrequencyConverter != motorFrequencyConverterGetFixCombination.FreqConvSeriesId )
                continue;
            // Each optional field of an entry acts as a wildcard when unset and otherwise needs an
            // equal, present value from the caller. Example: an entry for motor series 5 and
            // converter series 7 with MotorRatedPower 4 and nothing else set accepts any shaft
            // height, frame size and converter power, but rejects a caller power of 5.5 or null.
            if ( motorFrequencyConverterGetFixCombination.MotorRatedPower.HasValue && ( !rotaryMotorRatedPower.HasValue || !rotaryMotorRatedPower.Value.Equals( motorFrequencyConverterGetFixCombination.MotorRatedPower.Value ) ) )
                continue;
            if ( motorFrequencyConverterGetFixCombination.MotorShaftHeight.HasValue && ( !rotaryMotorShaftHeight.HasValue || !rotaryMotorShaftHeight.Value.Equals( motorFrequencyConverterGetFixCombination.MotorShaftHeight.Value ) ) )
                continue;
            // For the frame size, null and the empty string both count as unset, on either side.
            if ( !string.IsNullOrEmpty( motorFrequencyConverterGetFixCombination.FreqConvFrameSize ) )
                if ( string.IsNullOrEmpty( frequencyConverterFrameSize ) || frequencyConverterFrameSize != motorFrequencyConverterGetFixCombination.FreqConvFrameSize )
                    continue;
            if ( motorFrequencyConverterGetFixCombination.FreqConvRatedPower.HasValue && ( !frequencyConverterRatedPower.HasValue || !frequencyConverterRatedPower.Value.Equals( motorFrequencyConverterGetFixCombination.FreqConvRatedPower.Value ) ) )
                continue;

            // The first fitting entry is enough; later entries are not examined.
            result = true;
            break;
        }
        
        return result;
    }
}
