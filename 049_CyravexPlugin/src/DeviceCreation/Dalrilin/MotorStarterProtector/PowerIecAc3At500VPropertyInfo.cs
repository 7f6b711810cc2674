/*
 * Declares a motor starter protector power property that passes its value and optional available
 * values unchanged to PowerIecPropertyInfo and returns a fixed Id.
 */
using System.Collections.Generic;
using Cyravex.Shared.Units;

namespace Cyravex.Plugin.DeviceCreation.Dalrilin.MotorStarterProtector
{
	public class PowerIecAc3At500VPropertyInfo : PowerIecPropertyInfo
	{
		public PowerIecAc3At500VPropertyInfo(ValueWithUnit value, IList<ValueWithUnit> availableValues = null) : base(value, availableValues)
		{
		}

		internal override string Id => "MainArticleSelection.PowerIEC_AC3_500V";
	}
}
