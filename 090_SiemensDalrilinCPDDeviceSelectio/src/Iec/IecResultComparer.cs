/*
 * Creates a result comparer that keeps the given selector input arguments in an inherited field.
 */
using Siemens.Dalrilin.CPD.DeviceSelection.Base;

namespace Siemens.Dalrilin.CPD.DeviceSelection.Iec;

public class IecResultComparer : BaseResultComparer
{
    public IecResultComparer(BaseDeviceSelectorInputArgs selectorInputArgs)
    {
        m_DeviceSelectorInputArgs = selectorInputArgs;
    }
}
