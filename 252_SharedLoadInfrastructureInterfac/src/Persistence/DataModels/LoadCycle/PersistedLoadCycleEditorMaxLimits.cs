namespace Shared.Load.Infrastructure.Interfaces.Persistence.DataModels.LoadCycle {

	/// <summary>
	/// The maximum limits defined within the load cycle editor RS.
	/// </summary>
	/// <param name="AccelerationLimit">Acceleration limit.</param>
	/// <param name="SpeedLimit">Speed limit.</param>
	public sealed record PersistedLoadCycleEditorMaxLimits {
		/// <summary>
		/// "required" forces both limits into every initializer, but null is still accepted.
		/// </summary>
		public required double? AccelerationLimit { get; init; }
		public required double? SpeedLimit { get; init; }
	}
}
