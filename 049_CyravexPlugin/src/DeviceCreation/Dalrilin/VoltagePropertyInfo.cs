/*
 * Abstract base for voltage list properties, with protected single-value and min-max constructors
 * that forward to ListPropertyInfo.
 */
using System;
using System.Collections.Generic;
using Cyravex.Shared.Units;

namespace Cyravex.Plugin.DeviceCreation.Dalrilin
{
	public abstract class VoltagePropertyInfo : ListPropertyInfo
	{
		protected VoltagePropertyInfo(ValueWithUnit value, IList<ValueWithUnit> availableValues = null) : base(value, availableValues)
		{
		}

		protected VoltagePropertyInfo(ValueWithUnit min, ValueWithUnit max, IList<Tuple<ValueWithUnit, ValueWithUnit>> minMaxAvailableValues = null) : base(min, max, minMaxAvailableValues)
		{
		}
		
		/// <summary>
		/// The override is sealed, so every subclass uses Volt.
		/// </summary>
		protected sealed override Unit BaseUnit => Unit.Volt;
	}
}
