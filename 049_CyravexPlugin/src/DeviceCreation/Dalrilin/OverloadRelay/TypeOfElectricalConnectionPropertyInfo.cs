/*
 * Declares the overload relay electrical connection list property, with a fixed Id and the same
 * two string literals as the motor starter protector class of the same name.
 */
using System;
using System.Collections.Generic;
using Cyravex.Shared.Units;

namespace Cyravex.Plugin.DeviceCreation.Dalrilin.OverloadRelay
{
	public class TypeOfElectricalConnectionPropertyInfo : ListPropertyInfo
	{
		public static readonly ValueWithUnit SpringLoadedTerminals = ValueWithUnit.Create("Federzuganschluss", Unit.String);
		public static readonly ValueWithUnit ScrewTypeTerminals = ValueWithUnit.Create("Schraubanschluss", Unit.String);
		
		public TypeOfElectricalConnectionPropertyInfo(ValueWithUnit value, IList<ValueWithUnit> availableValues = null) : base(value, availableValues)
		{
		}

		internal override string Id => "MainArticleSelection.TypeOfElectricalConnection";
	}
}
