/*
 * Binds a device filter to the 3VA product group with its own result comparer and one static 3VA
 * device data instance shared across instances.
 */
using Siemens.Dalrilin.CPD.DeviceSelection.DeviceData;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.PmdDataLib.Common;

namespace Siemens.Dalrilin.CPD.DeviceSelection
{
	public abstract class Base3VAFilter : BaseDeviceFilter
	{
		protected readonly static DeviceData3VA m_DeviceData3VA = new DeviceData3VA();


		protected Base3VAFilter()
		{
			ProductGroup = PmdProductGroup.Pmd3VA;
			ResultComparer = new ResultComparer3VA();
		}
	}
}
