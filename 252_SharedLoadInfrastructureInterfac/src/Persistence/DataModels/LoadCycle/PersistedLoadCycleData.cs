namespace Shared.Load.Infrastructure.Interfaces.Persistence.DataModels.LoadCycle {

	/// <summary>
	/// Represents the persisted load cycle information for a sizer entity.
	/// </summary>
	/// <param name="Load">The load cycle driving cycles.</param>
	public sealed record PersistedLoadCycleData {

		/// <summary>
		/// Starts as a new PersistedLoad, so Load is non-null unless an initializer sets null.
		/// </summary>
		public PersistedLoad Load { get; init; } = new PersistedLoad();
	}
}
