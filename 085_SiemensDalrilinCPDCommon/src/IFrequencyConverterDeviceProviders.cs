/*
 * A line-side device provider that itself exposes three frequency converter providers, named
 * DtConfigurator, Manual and Sizer.
 */
using Siemens.CPD.LineSideDevices;

namespace Siemens.Dalrilin.CPD.Common
{
    public interface IFrequencyConverterDeviceProviders : ILineSideDeviceProvider
    {
        IFrequencyConverterDeviceProvider DtConfigurator { get; }

        IFrequencyConverterDeviceProvider Manual { get; }

        IFrequencyConverterDeviceProvider Sizer { get; }
    }
}
