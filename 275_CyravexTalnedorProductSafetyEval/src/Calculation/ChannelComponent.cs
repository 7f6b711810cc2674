/*
 * Reads one channel's safety values through typed properties, each of which falls back to a fixed
 * default when there is no data. NaN stands in for a missing number and None for a missing
 * standard or frequency, so callers need no null checks. Every property goes through the same
 * generic helper with its own selector.
 */
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation;

public class ChannelComponent : IChannelComponent
{
    private readonly Channel _channel;

    public ChannelComponent(Channel channel)
    {
        _channel = channel;
    }

    public SafetyStandard Standard =>
        GetSafetyValueElement<SafetyStandard>(x => x.Norm, SafetyStandard.None);

    /// <summary>
    /// A NaN default spreads through any later arithmetic, so a missing MTTFd cannot pass as zero.
    /// </summary>
    public double Mttfd =>
        GetSafetyValueElement<double>(x => x.Mttfd, double.NaN);

    public double LambdaD =>
        GetSafetyValueElement<double>(x => x.LambdaD, double.NaN);

    public double T1 =>
        GetSafetyValueElement<double>(x => x.T1, double.NaN);

    public double T2 =>
        GetSafetyValueElement<double>(x => x.T2, double.NaN);

    public FrequencyTimeSpan T2Frequency =>
        GetSafetyValueElement<FrequencyTimeSpan>(x => x.T2Frequency, FrequencyTimeSpan.None);

    /// <summary>
    /// Returns the value the selector picks, or defaultValue when the channel is null or has no
    /// SafetyValues.
    /// </summary>
    private T GetSafetyValueElement<T>(Func<SafetyValues,T> func, T defaultValue)
    {
        // A null channel or a null result fails the type pattern, so both return the default.
        if (_channel?.GetSafetyValues() is not SafetyValues safetyValues)
        {
            return defaultValue;
        }
        
        var safetyValue = func(safetyValues);
        if (safetyValue == null)
        {
            return defaultValue;
        }

        return safetyValue;
    }
}
