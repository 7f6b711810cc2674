namespace Shared.Motor.DomainServices.FrequencyCalculations;

/// <summary>
/// Defines the min and max output frequencies
/// </summary>
public struct OutputFrequencies
{
    /// <summary>
    /// The max required output frequency
    /// </summary>
    public double? MaxRequiredFrequency;

    /// <summary>
    /// The min required output frequency
    /// </summary>
    public double? MinRequiredFrequency;

    /// <summary>
    /// The min constant output frequency
    /// </summary>
    public double? MinConstantFrequency;
}
