/*
 * Declares the HRC fuse system list property for mounting type, identified by a fixed Id, with two
 * predefined string values that callers can pass as the value.
 */
using System;
using System.Collections.Generic;
using Cyravex.Shared.Units;

namespace Cyravex.Plugin.DeviceCreation.Dalrilin.HrcFuseSystem
{
	public class
		MountingTypePropertyInfo : ListPropertyInfo
	{
		public static readonly ValueWithUnit IsolatedGraspLatches = ValueWithUnit.Create("isolierte Grifflaschen", Unit.String);
		public static readonly ValueWithUnit LiveGraspLatches = ValueWithUnit.Create("spannungsführende Grifflaschen", Unit.String);
		
		public MountingTypePropertyInfo(ValueWithUnit value, IList<ValueWithUnit> availableValues = null) : base(value, availableValues)
		{
		}

		/// <summary>
		/// The overload relay MountingTypePropertyInfo returns this same Id text, so in code only
		/// the namespace tells the two classes apart.
		/// </summary>
		internal override string Id => "MainArticleSelection.MountingType";
	}
}
