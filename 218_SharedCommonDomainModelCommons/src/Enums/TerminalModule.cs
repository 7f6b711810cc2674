namespace Shared.Common.DomainModel.Commons.Enums;

/// <summary>
/// Represents the terminal module.
/// </summary>
public enum TerminalModule
{
	/// <summary>
	/// TM15_DIDO and TM41_3 are appended at the end, so values do not follow name order.
	/// </summary>
	TM15,
	TM31,
	TM41,
	TM54F,
	TM120,
	TM150,
	TM15_DIDO,
	TM41_3,
	// The feature module that 116's terminal module controller offers as the sixteenth module.
	FeatureModule,
}
