/*
 * Creates a UL result comparer whose constructor only keeps the given selector input arguments in
 * the field inherited from the base comparer.
 */
using Siemens.Dalrilin.CableDimensioning.Common.Ul;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.DeviceSelection.Base;

namespace Siemens.Dalrilin.CPD.DeviceSelection.Ul;

public class UlResultComparer : BaseResultComparer
{
    public UlResultComparer(BaseDeviceSelectorInputArgs selectorInputArgs)
    {
        m_DeviceSelectorInputArgs = selectorInputArgs;
    }
}
