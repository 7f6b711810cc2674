/*
 * Declares a motor starter protector list property with no predefined values; both constructor
 * arguments go unchanged to ListPropertyInfo, and Id is fixed.
 */
using System.Collections.Generic;
using Cyravex.Shared.Units;

namespace Cyravex.Plugin.DeviceCreation.Dalrilin.MotorStarterProtector
{
	public class NumberSwitchersPropertyInfo : ListPropertyInfo
	{
		public NumberSwitchersPropertyInfo(ValueWithUnit value, IList<ValueWithUnit> availableValues = null) : base(value, availableValues)
		{
		}

		internal override string Id => "MainArticleSelection.NumberSwitchers";
	}
}
