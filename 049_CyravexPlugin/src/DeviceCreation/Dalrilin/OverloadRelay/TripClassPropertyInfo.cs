/*
 * Declares the overload relay trip class list property, with a fixed Id and three predefined
 * string values.
 */
using System;
using System.Collections.Generic;
using Cyravex.Shared.Units;

namespace Cyravex.Plugin.DeviceCreation.Dalrilin.OverloadRelay
{
	public class TripClassPropertyInfo : ListPropertyInfo
	{
		/// <summary>
		/// This is one value whose text lists four classes, so it stays distinct from Class10E and
		/// Class20E.
		/// </summary>
		public static readonly ValueWithUnit Class5E10E20EAnd30EAdjustable = ValueWithUnit.Create("CLASS 5E, 10E, 20E und 30E einstellbar", Unit.String);
		public static readonly ValueWithUnit Class10E = ValueWithUnit.Create("CLASS 10E", Unit.String);
		public static readonly ValueWithUnit Class20E = ValueWithUnit.Create("CLASS 20E", Unit.String);
		
		public TripClassPropertyInfo(ValueWithUnit value, IList<ValueWithUnit> availableValues = null) : base(value, availableValues)
		{
		}
		
		/// <summary>
		/// The motor starter protector TripClassPropertyInfo uses the Id
		/// "MainArticleSelection.Ausloeseklasse" instead.
		/// </summary>
		internal override string Id => "MainArticleSelection.TripClass";
	}
}
