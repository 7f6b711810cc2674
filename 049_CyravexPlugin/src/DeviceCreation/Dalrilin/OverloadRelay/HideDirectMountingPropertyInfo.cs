/*
 * Declares the overload relay boolean list property, with a fixed Id and two predefined values.
 */
using System.Collections.Generic;
using Cyravex.Shared.Units;

namespace Cyravex.Plugin.DeviceCreation.Dalrilin.OverloadRelay
{
	public class
		HideDirectMountingPropertyInfo : ListPropertyInfo
	{
		/// <summary>
		/// These are the strings "true" and "false" with Unit.Bool, and an explicit null third
		/// argument is passed to Create.
		/// </summary>
		public static readonly ValueWithUnit True = ValueWithUnit.Create("true", Unit.Bool, null);
		public static readonly ValueWithUnit False = ValueWithUnit.Create("false", Unit.Bool, null);

		public HideDirectMountingPropertyInfo(ValueWithUnit value, IList<ValueWithUnit> availableValues = null) : base(value, availableValues)
		{
		}

		internal override string Id => "MainArticleSelection.HideDirectMounting";		
	}
}
