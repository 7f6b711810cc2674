namespace Desktop.Common.Infrastructure.ProjectMigration.V2025_08VersionObjects.LoadPersistenceObjects;

/// <summary>
/// Class containing all relevant load data.
/// </summary>
public sealed record PersistedLoad
{
	/// <summary>
	/// Gets the name of the load.
	/// </summary>
	/// <value>The name of the load.</value>
	public string LoadName { get; init; }

	/// <summary>
	/// Gets the load segments of the load.
	/// </summary>
	/// <value>The collection of <see cref="PersistedLoadSegment"/>s.</value>
	public List<PersistedLoadSegment> LoadSegments { get; init; }

	/// <summary>
	/// Gets the significances.
	/// </summary>
	/// <value>The collection of <see cref="PersistedSignificances"/>.</value>
	public List<PersistedSignificances> Significances { get; init; }

	/// <summary>
	/// Gets the additional inertia value related to MOTOR side.
	/// </summary>
	public double AdditionalInertiaMotorSide { get; init; }

	/// <summary>
	/// Gets the friction in the break machine part side in percent.
	/// </summary>
	/// <value>The friction in percent.</value>
	public int FrictionInBreak { get; init; }

	/// <summary>
	/// Gets a value indicating whether the brake is considered in movements or not.
	/// </summary>
	/// <value><c>true</c> if the brake is considered; otherwise, <c>false</c>.</value>
	public bool HasBrakeOn { get; init; }

	/// <summary>
	/// Initializes a new instance of the <see cref="PersistedLoad"/> class.
	/// </summary>
	public PersistedLoad()
	{
		// Init accessors run after this constructor, so initializer values replace these defaults,
		// including an explicit null. A load built without them gets an empty name and empty lists
		// instead of null.
		LoadName = string.Empty;
		// Each instance gets its own new list, so adding segments to one load never changes
		// another.
		LoadSegments = [];
		Significances = [];
	}
}
