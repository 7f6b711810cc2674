/*
 * A line-side device provider that also exposes methods to raise its changed and removed
 * notifications, each taking LinesideEventArgs.
 */
using Siemens.CPD.LineSideDevices;

namespace Siemens.Dalrilin.CPD.Common
{
    public interface IFrequencyConverterDeviceProvider : ILineSideDeviceProvider
    {
        void RaiseLineSideDeviceChanged(LinesideEventArgs linesideEventArgs);

        void RaiseLineSideDeviceRemoved(LinesideEventArgs linesideEventArgs);
    }
}
