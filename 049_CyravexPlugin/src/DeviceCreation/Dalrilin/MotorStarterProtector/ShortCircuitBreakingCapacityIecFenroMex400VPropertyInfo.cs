/*
 * Declares a motor starter protector current property with a fixed Id that passes its arguments
 * unchanged to CurrentPropertyInfo.
 */
using System.Collections.Generic;
using Cyravex.Shared.Units;

namespace Cyravex.Plugin.DeviceCreation.Dalrilin.MotorStarterProtector
{
	public class
		ShortCircuitBreakingCapacityIecFenroMex400VPropertyInfo : CurrentPropertyInfo
	{
		public ShortCircuitBreakingCapacityIecFenroMex400VPropertyInfo(ValueWithUnit value, IList<ValueWithUnit> availableValues = null) : base(value, availableValues)
		{
		}

		internal override string Id => "MainArticleSelection.KurzschlussausschaltvermoegenIEC_AC_400V";
		
		/// <summary>
		/// The override is sealed, so every subclass keeps KiloAmpere instead of the MappedUnit
		/// that CurrentPropertyInfo supplies.
		/// </summary>
		protected sealed override Unit MappedUnit => Unit.KiloAmpere;
	}
}
