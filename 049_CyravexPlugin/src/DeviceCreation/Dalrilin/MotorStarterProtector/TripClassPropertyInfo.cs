/*
 * Declares the motor starter protector trip class list property, with a fixed Id and two
 * predefined string values.
 */
using System;
using System.Collections.Generic;
using Cyravex.Shared.Units;

namespace Cyravex.Plugin.DeviceCreation.Dalrilin.MotorStarterProtector
{
	public class TripClassPropertyInfo : ListPropertyInfo
	{
		/// <summary>
		/// The value is the exact literal, including the space, and its Unit is String, so it is
		/// not a number.
		/// </summary>
		public static readonly ValueWithUnit Class10 = ValueWithUnit.Create("CLASS 10", Unit.String);
		public static readonly ValueWithUnit Class20 = ValueWithUnit.Create("CLASS 20", Unit.String);
		
		public TripClassPropertyInfo(ValueWithUnit value, IList<ValueWithUnit> availableValues = null) : base(value, availableValues)
		{
		}

		internal override string Id => "MainArticleSelection.Ausloeseklasse";
	}
}
