namespace Shared.Load.Infrastructure.Interfaces.Persistence.DataModels.LoadCycle {

	/// <summary>
	/// The signigicance of each step segment create for a load cycle.
	/// </summary>
	/// <param name="DurationSignificance">Duration significane.</param>
	/// <param name="EndSpeedSignificance">End speed significance.</param>
	/// <param name="StartTorqueSignificance">Start torque significance.</param>
	/// <param name="EndTorqueSignificance">End torque significance.</param>
	/// <param name="StartAccelerationSignificance">Start acceleration significance.</param>
	/// <param name="EndAccelerationSignificance">End acceleration significance.</param>
	/// <param name="MassInertiaSignificance">Mass inertia significance.</param>
	public sealed record PersistedLoadCycleEditorSegmentSignificance {
		/// <summary>
		/// Each significance is a byte, so only 0 to 255 fits. All seven fields default to 3, so a
		/// segment created without initializers uses 3 throughout. Setting one field leaves the
		/// others at 3.
		/// </summary>
		public byte DurationSignificance { get; init; } = 3;
		public byte EndSpeedSignificance { get; init; } = 3;
		public byte StartTorqueSignificance { get; init; } = 3;
		public byte EndTorqueSignificance { get; init; } = 3;
		public byte StartAccelerationSignificance { get; init; } = 3;
		public byte EndAccelerationSignificance { get; init; } = 3;
		public byte MassInertiaSignificance { get; init; } = 3;
	}
}
