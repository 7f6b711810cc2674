/*
 * Declares a motor starter protector power property that passes its arguments unchanged to
 * PowerUlPropertyInfo, which fixes BaseUnit to HorsePower, and returns a fixed Id.
 */
using System.Collections.Generic;
using Cyravex.Shared.Units;

namespace Cyravex.Plugin.DeviceCreation.Dalrilin.MotorStarterProtector
{
	public class
		PowerUlAt600VPropertyInfo : PowerUlPropertyInfo
	{
		public PowerUlAt600VPropertyInfo(ValueWithUnit value, IList<ValueWithUnit> availableValues = null) : base(value, availableValues)
		{
		}

		internal override string Id => "MainArticleSelection.PowerULCSA_600V";
	}
}
