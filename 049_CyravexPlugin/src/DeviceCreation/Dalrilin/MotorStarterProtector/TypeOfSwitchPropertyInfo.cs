/*
 * Declares the motor starter protector list property for switch type, with a fixed Id and four
 * predefined string values that callers can pass as the value or include in availableValues.
 */
using System;
using System.Collections.Generic;
using Cyravex.Shared.Units;

namespace Cyravex.Plugin.DeviceCreation.Dalrilin.MotorStarterProtector
{
	public class
		TypeOfSwitchPropertyInfo : ListPropertyInfo
	{
		/// <summary>
		/// Each constant holds exactly its literal with Unit.String, so the text, not the field
		/// name, is what the property stores; for example, MotorProtectionWithOverlayRelay holds
		/// "MotorchuetzMitUeberlast".
		/// </summary>
		public static readonly ValueWithUnit MotorProtection = ValueWithUnit.Create("Motorschuetz", Unit.String);
		public static readonly ValueWithUnit MotorProtectionWithOverlayRelay = ValueWithUnit.Create("MotorchuetzMitUeberlast", Unit.String);
		public static readonly ValueWithUnit StarterCombination = ValueWithUnit.Create("Starterkombination", Unit.String);
		public static readonly ValueWithUnit TransformerProtection = ValueWithUnit.Create("Transformatorschuetz", Unit.String);
		
		public TypeOfSwitchPropertyInfo(ValueWithUnit value, IList<ValueWithUnit> availableValues = null) : base(value, availableValues)
		{
		}

		internal override string Id => "MainArticleSelection.TypeOfSwitch";
	}
}
