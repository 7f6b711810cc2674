/*
 * Declares the list property that picks the standard, with a fixed Id and two predefined string
 * values.
 */
using System;
using System.Collections.Generic;
using Cyravex.Shared.Units;

namespace Cyravex.Plugin.DeviceCreation.Dalrilin
{
	public class StandardPropertyInfo : ListPropertyInfo
	{
		public static readonly ValueWithUnit Iec = ValueWithUnit.Create("IEC", Unit.String, null);
		/// <summary>
		/// Its text is "ULCSA", the same token that appears in Ids such as
		/// "MainArticleSelection.CurrentULCSA_480V".
		/// </summary>
		public static readonly ValueWithUnit Ul = ValueWithUnit.Create("ULCSA", Unit.String, null);

		public StandardPropertyInfo(ValueWithUnit value, IList<ValueWithUnit> availableValues = null) : base(value, availableValues)
		{
		}

		internal override string Id => "MainArticleSelection.Standard";
	}
}
