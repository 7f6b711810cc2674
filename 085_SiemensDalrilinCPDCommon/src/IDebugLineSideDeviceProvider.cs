// The line-side device provider of a debug tool that the host may register; the designer lists it but takes no devices from it.
using Siemens.CPD.LineSideDevices;

namespace Siemens.Dalrilin.CPD.Common
{
    public interface IDebugLineSideDeviceProvider : ILineSideDeviceProvider
    {
    }
}
