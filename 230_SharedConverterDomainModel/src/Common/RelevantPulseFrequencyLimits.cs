/*
 * Carries the pulse frequency limits for one case: a required and a permissible minimum and the
 * bounds from the config engine and the CPU. It only stores them; without an Equals override, two
 * instances compare by reference.
 */
using Siemens.Sizer.Significance;

namespace Shared.Converter.DomainModel.Common;

public class RelevantPulseFrequencyLimits
{
    public SZDouble? MinimumRequiredPulseFrequency { get; }
    /// <summary>
    /// Unlike the other four limits, this one is a plain double? rather than an SZDouble?.
    /// </summary>
    public double? MinimumPermissiblePulseFrequency { get; }
    public SZDouble? MaxPulseFrequencyConfigEngine { get; }
    public SZDouble? MinPulseFrequencyConfigEngine { get; }
    public SZDouble? MaxPulseFrequencyFromCpu { get; }

    public RelevantPulseFrequencyLimits(SZDouble? minimumRequiredPulseFrequency, double? minimumPermissiblePulseFrequency,
        SZDouble? maxPulseFrequencyConfigEngine, SZDouble? minPulseFrequencyConfigEngine,
        SZDouble? maxPulseFrequencyFromCpu)
    {
        MinimumRequiredPulseFrequency = minimumRequiredPulseFrequency;
        MinimumPermissiblePulseFrequency = minimumPermissiblePulseFrequency;
        MaxPulseFrequencyConfigEngine = maxPulseFrequencyConfigEngine;
        MinPulseFrequencyConfigEngine = minPulseFrequencyConfigEngine;
        MaxPulseFrequencyFromCpu = maxPulseFrequencyFromCpu;
    }
}
