/*
 * Base for 3VA user-load filters: its constructor fixes the product group and the result comparer,
 * and all derived instances share one static DeviceData3VA.
 */
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.PmdDataLib.Common;

namespace Siemens.Dalrilin.CPD.DeviceSelection
{
    public abstract class UserLoad3VAFilter : BaseDeviceFilter
    {
        protected UserLoad3VAFilter()
        {
            ProductGroup = PmdProductGroup.Pmd3VA;
            ResultComparer = new ResultComparer3VA();
        }

        protected static readonly DeviceData3VA m_DeviceData3VA = new();

    }
}
