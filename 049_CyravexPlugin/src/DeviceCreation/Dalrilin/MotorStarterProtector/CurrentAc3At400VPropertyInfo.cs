/*
 * Declares a motor starter protector current property that passes its value and optional available
 * values unchanged to CurrentPropertyInfo and returns a fixed Id.
 */
using System.Collections.Generic;
using Cyravex.Shared.Units;

namespace Cyravex.Plugin.DeviceCreation.Dalrilin.MotorStarterProtector
{
	public class
		CurrentAc3At400VPropertyInfo : CurrentPropertyInfo
	{
		public CurrentAc3At400VPropertyInfo(ValueWithUnit value, IList<ValueWithUnit> availableValues = null) : base(value, availableValues)
		{
		}
		
		internal override string Id => "MainArticleSelection.Current_AC3_400V";
	}
}
