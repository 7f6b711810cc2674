/*
 * Declares the overload relay long distance reset list property, with a fixed Id and two
 * predefined values.
 */
using System;
using System.Collections.Generic;
using Cyravex.Shared.Units;

namespace Cyravex.Plugin.DeviceCreation.Dalrilin.OverloadRelay
{
	public class LongDistanceResetPropertyInfo : ListPropertyInfo
	{
		/// <summary>
		/// Unlike HideDirectMountingPropertyInfo, these values use Unit.String with "Yes" and "No"
		/// rather than Unit.Bool.
		/// </summary>
		public static readonly ValueWithUnit Yes = ValueWithUnit.Create("Yes", Unit.String);
		public static readonly ValueWithUnit No = ValueWithUnit.Create("No", Unit.String);
		
		public LongDistanceResetPropertyInfo(ValueWithUnit value, IList<ValueWithUnit> availableValues = null) : base(value, availableValues)
		{
		}

		internal override string Id => "MainArticleSelection.LongDistanceReset";
	}
}
