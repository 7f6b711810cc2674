namespace Cyravex.Business.ProductDefinition.Model;

/// <summary>
/// All is the first member, so it has the value 0 and is what default(IndexedOperandScope)
/// produces.
/// </summary>
public enum IndexedOperandScope
{
	All,
	Only
}

/// <summary>
///     Enums, to show the status or icon for an element, by update the graph element.
/// </summary>
public enum IconTypes
{
	/// <summary>
	/// None is the first member, so it has the value 0 and default(IconTypes) means no icon.
	/// Reordering the members changes their numeric values.
	/// </summary>
	None,
	Ok,
	Information,
	Warning,
	Error
}
