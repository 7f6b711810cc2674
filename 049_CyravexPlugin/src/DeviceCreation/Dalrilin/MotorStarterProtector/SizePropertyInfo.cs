/*
 * Declares a motor starter protector list property with no predefined values, forwarding its
 * arguments unchanged to ListPropertyInfo and returning a fixed Id.
 */
using System.Collections.Generic;
using Cyravex.Shared.Units;

namespace Cyravex.Plugin.DeviceCreation.Dalrilin.MotorStarterProtector
{
	public class SizePropertyInfo : ListPropertyInfo
	{
		public SizePropertyInfo(ValueWithUnit value, IList<ValueWithUnit> availableValues = null) : base(value, availableValues)
		{
		}

		internal override string Id => "MainArticleSelection.Baugroesse";
	}
}
