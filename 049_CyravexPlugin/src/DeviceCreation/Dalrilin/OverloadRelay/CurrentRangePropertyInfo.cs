/*
 * Declares an overload relay current range property that accepts either a single value or a min
 * and max pair with optional min-max pairs, and fixes BaseUnit to Ampere.
 */
using System;
using System.Collections.Generic;
using Cyravex.Shared.Units;

namespace Cyravex.Plugin.DeviceCreation.Dalrilin.OverloadRelay
{
	/// <summary>
	/// Every use of this class triggers an obsolete warning; both constructors already forward to
	/// the same range-capable ListPropertyInfo overloads.
	/// </summary>
	[Obsolete("Ranged properties can now be created via the overload constructor of the ListPropertyInfo.")]
	public class
		CurrentRangePropertyInfo : ListPropertyInfo
	{
		public CurrentRangePropertyInfo(ValueWithUnit value, IList<ValueWithUnit> availableValues = null) : base(value, availableValues)
		{
		}

		public CurrentRangePropertyInfo(ValueWithUnit min, ValueWithUnit max, IList<Tuple<ValueWithUnit, ValueWithUnit>> minMaxAvailableValues = null) : base(min, max, minMaxAvailableValues)
		{
		}
		
		internal override string Id => "MainArticleSelection.CurrentRange";
		
		/// <summary>
		/// This override is not sealed, so a subclass could still replace Ampere.
		/// </summary>
		protected override Unit BaseUnit => Unit.Ampere;
	}
}
