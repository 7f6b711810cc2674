using Shared.Common.Infrastructure.Commons.Persistence.DataModels;

namespace Shared.Load.Infrastructure.Interfaces.Persistence.DataModels.LoadCycle {

	/// <summary>
	/// The units defined within the characteristic editor RS without the sampling frequency, InertiaMoment(FactorRelToMotor) and the LoadChartSampling.
	/// </summary>
	/// <param name="MinLoadSpeedUnit">Min load speed unit.</param>
	/// <param name="CornerLoadSpeedUnit">Load speed unit.</param>
	/// <param name="MaxLoadSpeedUnit">Max load speed unit.</param>
	/// <param name="BaseLoadTorqueUnit">Base load torque unit.</param>
	/// <param name="BaseLoadPowerUnit">Base load power unit.</param>
	/// <param name="OverloadTorqueAtCornerLoadSpeedUnit">Overloac torque at corner load speed unit.</param>
	/// <param name="OverloadTorqueAtMaxLoadSpeedUnit">Overload torque at max load speed unit.</param>
	/// <param name="OverloadPowerAtCornerLoadSpeedUnit">Overload power at corner load speed unit.</param>
	/// <param name="OverloadPowerAtMaxLoadSpeedUnit">Overload power at max load speed unit.</param>
	/// <param name="FurtherLoadPointsBaseTorqueUnit">Further load point base torque unit.</param>
	/// <param name="FurtherLoadPointsBasePowerUnit">Further load point base power unit.</param>
	/// <param name="FurtherLoadPointsOverloadPowerUnit">Further load point overload power unit.</param>
	/// <param name="FurtherLoadPointsOverloadTorqueUnit">Further load point overload torque unit.</param>
	/// <param name="FurtherLoadPointsLoadSpeedUnit">Further load point load speed unit.</param>
	public sealed record PersistedLoadCharacteristicEditorUnits {
		/// <summary>
		/// The three load speed fields default to revolutions per minute, so an instance built
		/// without initializers shows every speed in rpm.
		/// </summary>
		public PersistedUnitId MinLoadSpeedUnit { get; init; } = PersistedUnitId.RotationalSpeed_min;
		public PersistedUnitId CornerLoadSpeedUnit { get; init; } = PersistedUnitId.RotationalSpeed_min;
		public PersistedUnitId MaxLoadSpeedUnit { get; init; } = PersistedUnitId.RotationalSpeed_min;
		/// <summary>
		/// Torque fields default to newton metres and power fields to kilowatts. Each field carries
		/// its own unit, so changing one default leaves the matching torque or power field
		/// unchanged.
		/// </summary>
		public PersistedUnitId BaseLoadTorqueUnit { get; init; } = PersistedUnitId.Torque_Nm;
		public PersistedUnitId BaseLoadPowerUnit { get; init; } = PersistedUnitId.Power_kW;
		public PersistedUnitId OverloadTorqueAtCornerLoadSpeedUnit { get; init; } = PersistedUnitId.Torque_Nm;
		public PersistedUnitId OverloadTorqueAtMaxLoadSpeedUnit { get; init; } = PersistedUnitId.Torque_Nm;
		public PersistedUnitId OverloadPowerAtCornerLoadSpeedUnit { get; init; } = PersistedUnitId.Power_kW;
		public PersistedUnitId OverloadPowerAtMaxLoadSpeedUnit { get; init; } = PersistedUnitId.Power_kW;
		/// <summary>
		/// The further load points share one unit per quantity rather than one per point. A single
		/// change here applies to every further point's torque, power or speed.
		/// </summary>
		public PersistedUnitId FurtherLoadPointsBaseTorqueUnit { get; init; } = PersistedUnitId.Torque_Nm;
		public PersistedUnitId FurtherLoadPointsBasePowerUnit { get; init; } = PersistedUnitId.Power_kW;
		public PersistedUnitId FurtherLoadPointsOverloadPowerUnit { get; init; } = PersistedUnitId.Power_kW;
		public PersistedUnitId FurtherLoadPointsOverloadTorqueUnit { get; init; } = PersistedUnitId.Torque_Nm;
		public PersistedUnitId FurtherLoadPointsLoadSpeedUnit { get; init; } = PersistedUnitId.RotationalSpeed_min;
	}
}
