/*
 * Declares the overload relay size list property for the electronic variant, with a fixed Id and
 * six predefined string values.
 */
using System;
using System.Collections.Generic;
using Cyravex.Shared.Units;

namespace Cyravex.Plugin.DeviceCreation.Dalrilin.OverloadRelay
{
	public class SizeElectronicPropertyInfo : ListPropertyInfo
	{
		public static readonly ValueWithUnit S00 = ValueWithUnit.Create("S00", Unit.String);
		public static readonly ValueWithUnit S0 = ValueWithUnit.Create("S0", Unit.String);
		public static readonly ValueWithUnit S2 = ValueWithUnit.Create("S2", Unit.String);
		public static readonly ValueWithUnit S3 = ValueWithUnit.Create("S3", Unit.String);
		public static readonly ValueWithUnit S6 = ValueWithUnit.Create("S6", Unit.String);
		/// <summary>
		/// One value covers two sizes: its text is "S10, S12" including the comma and space, so it
		/// cannot be matched by "S10" or "S12" alone.
		/// </summary>
		public static readonly ValueWithUnit S10S12 = ValueWithUnit.Create("S10, S12", Unit.String);
		
		public SizeElectronicPropertyInfo(ValueWithUnit value, IList<ValueWithUnit> availableValues = null) : base(value, availableValues)
		{
		}

		/// <summary>
		/// Same Id as the motor starter protector SizePropertyInfo, while SizeThermalPropertyInfo
		/// uses "MainArticleSelection.Size".
		/// </summary>
		internal override string Id => "MainArticleSelection.Baugroesse";
	}
}
