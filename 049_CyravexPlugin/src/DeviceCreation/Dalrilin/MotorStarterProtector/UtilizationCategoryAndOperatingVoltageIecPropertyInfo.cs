/*
 * Declares the motor starter protector list property that selects the IEC utilization category and
 * voltage, with a fixed Id and four predefined string values.
 */
using System;
using System.Collections.Generic;
using Cyravex.Shared.Units;

namespace Cyravex.Plugin.DeviceCreation.Dalrilin.MotorStarterProtector
{
	public class UtilizationCategoryAndOperatingVoltageIecPropertyInfo : ListPropertyInfo
	{
		/// <summary>
		/// The literal suffixes match the PowerIecAc3At*V Ids as text; for example, "AC3_400V"
		/// appears in "MainArticleSelection.PowerIEC_AC3_400V", although this class makes no
		/// reference to those classes.
		/// </summary>
		public static readonly ValueWithUnit Ac3At230V = ValueWithUnit.Create("AC3_230V", Unit.String);
		public static readonly ValueWithUnit Ac3At400V = ValueWithUnit.Create("AC3_400V", Unit.String);
		public static readonly ValueWithUnit Ac3At500V = ValueWithUnit.Create("AC3_500V", Unit.String);
		public static readonly ValueWithUnit Ac3At690V = ValueWithUnit.Create("AC3_690V", Unit.String);
		
		public UtilizationCategoryAndOperatingVoltageIecPropertyInfo(ValueWithUnit value, IList<ValueWithUnit> availableValues = null) : base(value, availableValues)
		{
		}

		internal override string Id => "MainArticleSelection.NetzspannungIEC";
	}
}
