/*
 * Binds a device filter to the 3NA product group and installs a comparer that orders candidate
 * MLFBs. The comparer first turns each MLFB into a fuse table element. It then hands both strings
 * and both elements to the inherited internal comparison.
 */
using Siemens.Dalrilin.CPD.DeviceSelection.DeviceData;
using Siemens.Dalrilin.CPD.DeviceSelection.Base;
using Siemens.Dalrilin.PmdDataLib.Common;
using Siemens.Dalrilin.CPD.DeviceSelection.Iec.Fused;
using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.DeviceSelection
{
	public abstract class Base3NAFilter : BaseDeviceFilter
	{
		/// <summary>
		/// Created once and shared by every 3NA filter instance for device data lookups.
		/// </summary>
		protected readonly static DeviceData3NA m_DeviceData3NA = new DeviceData3NA();


		protected Base3NAFilter()
		{
			ProductGroup = PmdProductGroup.Pmd3NA;
			ResultComparer = new ResultComparer3NA();
		}

		// the sorting of the resulting feeders
		protected class ResultComparer3NA : BaseResultComparer3NA
		{
			#region --- IComparable<T>.CompareTo ---

			public override int Compare(string x, string y)
			{
				ArgumentValidator.AssertNotNull(() => x);
				ArgumentValidator.AssertNotNull(() => y);

				IecFusesTableElement elementX = InitElement(x, false);
				IecFusesTableElement elementY = InitElement(y, false);

				return StartInternalComparer(x, y, elementX, elementY);
			}

			#endregion
		}
	}
}
