/*
 * Declares the motor starter protector list property that selects the UL/CSA voltage, with a fixed
 * Id and four predefined string values.
 */
using System;
using System.Collections.Generic;
using Cyravex.Shared.Units;

namespace Cyravex.Plugin.DeviceCreation.Dalrilin.MotorStarterProtector
{
	public class
		UtilizationCategoryAndOperatingVoltageUlPropertyInfo : ListPropertyInfo
	{
		/// <summary>
		/// These are strings, not Volt values; "480V" matches the suffix of
		/// "MainArticleSelection.PowerULCSA_480V" and "CurrentULCSA_480V" only as text.
		/// </summary>
		public static readonly ValueWithUnit At208V = ValueWithUnit.Create("208V", Unit.String);
		public static readonly ValueWithUnit At240V = ValueWithUnit.Create("240V", Unit.String);
		public static readonly ValueWithUnit At480V = ValueWithUnit.Create("480V", Unit.String);
		public static readonly ValueWithUnit At600V = ValueWithUnit.Create("600V", Unit.String);
		
		public UtilizationCategoryAndOperatingVoltageUlPropertyInfo(ValueWithUnit value, IList<ValueWithUnit> availableValues = null) : base(value, availableValues)
		{
		}

		internal override string Id => "MainArticleSelection.NetzspannungULCSA";
	}
}
