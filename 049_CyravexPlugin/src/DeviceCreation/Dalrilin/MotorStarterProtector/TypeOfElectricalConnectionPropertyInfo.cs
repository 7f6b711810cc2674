/*
 * Declares the motor starter protector list property for electrical connection type, with a fixed
 * Id and two predefined string values.
 */
using System;
using System.Collections.Generic;
using Cyravex.Shared.Units;

namespace Cyravex.Plugin.DeviceCreation.Dalrilin.MotorStarterProtector
{
	public class TypeOfElectricalConnectionPropertyInfo : ListPropertyInfo
	{
		public static readonly ValueWithUnit SpringLoadedTerminals = ValueWithUnit.Create("Federzuganschluss", Unit.String);
		public static readonly ValueWithUnit ScrewTypeTerminals = ValueWithUnit.Create("Schraubanschluss", Unit.String);
		
		public TypeOfElectricalConnectionPropertyInfo(ValueWithUnit value, IList<ValueWithUnit> availableValues = null) : base(value, availableValues)
		{
		}

		/// <summary>
		/// The overload relay class of the same name holds identical value literals but returns a
		/// different Id, "MainArticleSelection.TypeOfElectricalConnection".
		/// </summary>
		internal override string Id => "MainArticleSelection.AusfuehrungDesElektrischenAnschlusses";
	}
}
