/*
 * Declares the overload relay mounting type list property, with a fixed Id and three predefined
 * string values.
 */
using System;
using System.Collections.Generic;
using Cyravex.Shared.Units;

namespace Cyravex.Plugin.DeviceCreation.Dalrilin.OverloadRelay
{
	public class MountingTypePropertyInfo : ListPropertyInfo
	{
		public static readonly ValueWithUnit StandAloneInstallation = ValueWithUnit.Create("Einzelaufstellung", Unit.String);
		public static readonly ValueWithUnit ContactorMounting = ValueWithUnit.Create("Schützanbau", Unit.String);
		/// <summary>
		/// This single value holds both labels joined by a slash, so it is one selectable value and
		/// not two.
		/// </summary>
		public static readonly ValueWithUnit ContactorMountingStandAloneInstallation = ValueWithUnit.Create("Schützanbau/Einzelaufstellung", Unit.String);
		
		public MountingTypePropertyInfo(ValueWithUnit value, IList<ValueWithUnit> availableValues = null) : base(value, availableValues)
		{
		}

		/// <summary>
		/// Same Id text as the HRC fuse system MountingTypePropertyInfo.
		/// </summary>
		internal override string Id => "MainArticleSelection.MountingType";
	}
}
