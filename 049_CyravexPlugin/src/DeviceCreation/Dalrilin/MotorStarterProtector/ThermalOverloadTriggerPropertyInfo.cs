/*
 * Declares a motor starter protector current property with two constructors: one takes a single
 * value plus an optional list, the other a min and max plus an optional list of min-max pairs.
 */
using System;
using System.Collections.Generic;
using Cyravex.Shared.Units;

namespace Cyravex.Plugin.DeviceCreation.Dalrilin.MotorStarterProtector
{
	public class ThermalOverloadTriggerPropertyInfo : CurrentPropertyInfo
	{
		public ThermalOverloadTriggerPropertyInfo(ValueWithUnit value, IList<ValueWithUnit> availableValues = null) : base(value, availableValues)
		{
		}

		/// <summary>
		/// Range form: each tuple in minMaxAvailableValues is one min-max pair, and all three
		/// arguments go unchanged to the CurrentPropertyInfo base.
		/// </summary>
		public ThermalOverloadTriggerPropertyInfo(ValueWithUnit min, ValueWithUnit max, IList<Tuple<ValueWithUnit, ValueWithUnit>> minMaxAvailableValues = null) : base(min, max, minMaxAvailableValues)
		{
		}
		
		internal override string Id => "MainArticleSelection.EinstellbarerAnsprechwertStrom";
	}
}
