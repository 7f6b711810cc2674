/*
 * Declares the overload relay size list property for the thermal variant, with a fixed Id and four
 * predefined string values.
 */
using System;
using System.Collections.Generic;
using Cyravex.Shared.Units;

namespace Cyravex.Plugin.DeviceCreation.Dalrilin.OverloadRelay
{
	public class
		SizeThermalPropertyInfo : ListPropertyInfo
	{
		/// <summary>
		/// These four literals are the same as the first four in SizeElectronicPropertyInfo, but
		/// they are separate instances.
		/// </summary>
		public static readonly ValueWithUnit S00 = ValueWithUnit.Create("S00", Unit.String);
		public static readonly ValueWithUnit S0 = ValueWithUnit.Create("S0", Unit.String);
		public static readonly ValueWithUnit S2 = ValueWithUnit.Create("S2", Unit.String);
		public static readonly ValueWithUnit S3 = ValueWithUnit.Create("S3", Unit.String);
		
		public SizeThermalPropertyInfo(ValueWithUnit value, IList<ValueWithUnit> availableValues = null) : base(value, availableValues)
		{
		}

		/// <summary>
		/// This Id differs from SizeElectronicPropertyInfo's "MainArticleSelection.Baugroesse".
		/// </summary>
		internal override string Id => "MainArticleSelection.Size";
	}
}
