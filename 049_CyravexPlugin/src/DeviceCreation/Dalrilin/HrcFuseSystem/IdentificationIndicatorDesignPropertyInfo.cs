/*
 * Declares the HRC fuse system list property for identification indicator design, identified by a
 * fixed Id, with two predefined string values that callers can use as the selection.
 */
using System;
using System.Collections.Generic;
using Cyravex.Shared.Units;

namespace Cyravex.Plugin.DeviceCreation.Dalrilin.HrcFuseSystem
{
	public class
		IdentificationIndicatorDesignPropertyInfo : ListPropertyInfo
	{
		/// <summary>
		/// Each constant is exactly this literal with Unit.String, and the English field name is
		/// only a C# alias for that text.
		/// </summary>
		public static readonly ValueWithUnit FrontIndicators = ValueWithUnit.Create("Stirnkennmelder", Unit.String);
		public static readonly ValueWithUnit CombinationAlarms = ValueWithUnit.Create("Kombikennmelder", Unit.String);
		
		public IdentificationIndicatorDesignPropertyInfo(ValueWithUnit value, IList<ValueWithUnit> availableValues = null) : base(value, availableValues)
		{
		}

		internal override string Id => "MainArticleSelection.IdentificationIndicatorDesign";
	}
}
