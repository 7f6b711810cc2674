/*
 * Abstract base for UL power properties; the PowerUlAt*V classes derive from it.
 */
using System;
using System.Collections.Generic;
using Cyravex.Shared.Units;

namespace Cyravex.Plugin.DeviceCreation.Dalrilin
{
	/// <summary>
	/// Its constructors are protected, so only subclasses create instances; each constructor
	/// forwards either the single-value or the min-max form unchanged to ListPropertyInfo.
	/// </summary>
	public abstract class
		PowerUlPropertyInfo : ListPropertyInfo
	{
		protected PowerUlPropertyInfo(ValueWithUnit value, IList<ValueWithUnit> availableValues = null) : base(value, availableValues)
		{
		}

		protected PowerUlPropertyInfo(ValueWithUnit min, ValueWithUnit max, IList<Tuple<ValueWithUnit, ValueWithUnit>> minMaxAvailableValues = null) : base(min, max, minMaxAvailableValues)
		{
		}
		
		/// <summary>
		/// The override is sealed, so every subclass uses HorsePower.
		/// </summary>
		protected sealed override Unit BaseUnit => Unit.HorsePower;
	}
}
