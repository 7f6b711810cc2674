/*
 * Declares an overload relay current property that passes its arguments unchanged to
 * CurrentPropertyInfo, with the same Id as the motor starter protector version.
 */
using System.Collections.Generic;
using Cyravex.Shared.Units;

namespace Cyravex.Plugin.DeviceCreation.Dalrilin.OverloadRelay
{
	public class
		TargetCurrentPropertyInfo : CurrentPropertyInfo
	{
		public TargetCurrentPropertyInfo(ValueWithUnit value, IList<ValueWithUnit> availableValues = null) : base(value, availableValues)
		{
		}

		internal override string Id => "MainArticleSelection.TargetCurrent";
	}
}
