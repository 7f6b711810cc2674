/*
 * Looks up a per-sampling-time utilization for each encoder and adds half of it to the running
 * result for every channel beyond the first.
 */
using Shared.CE.DomainModel.Utilization;
using Shared.Common.DomainServices.Commons.Pipeline;

namespace Shared.CE.DomainServices.Utilization;

// Represents a pipe implementation for calculating encoder utilization based on sampling times and channels.
public sealed class CalculateEncoderUtilization: PipeBase<IEnumerable<(double SamplingTime, int Channels)>, double?>
{
    private readonly EncoderDataProvider _encoderDataProvider;

    public CalculateEncoderUtilization(EncoderDataProvider encoderDataProvider)
    {
        _encoderDataProvider = encoderDataProvider;
    }

    protected override double? HandleRequest(
        IEnumerable<(double SamplingTime, int Channels)> input,
        double? prevResult)
    {
        foreach (var encoder in input)
        {
            // The sampling time must equal a dictionary key exactly. An unsupported one throws,
            // and the sum built so far is lost.
            if (!_encoderDataProvider.SamplingTimeUtilizations.ContainsKey(encoder.SamplingTime))
            {
                throw new InvalidOperationException($"Sampling time not supported: {encoder.SamplingTime}");
            }

            var samplingTime = _encoderDataProvider.SamplingTimeUtilizations[encoder.SamplingTime];
            // With 3 channels and a lookup value of 2.0 this gives (3 - 1) * 0.5 * 2.0 = 2.0,
            // while one channel gives 0.
            var utilizationContribution = (encoder.Channels - 1) * 0.5 * samplingTime;

            // Contributions of zero or less, from one or no channels, are skipped. A null previous
            // result stays null.
            if (utilizationContribution > 0)
            {
                prevResult += utilizationContribution;
            }
        }

        return prevResult;
    }
}
