namespace Cyravex.SelectionTool.Platform.AutomationMl.ValueObjects;

/// <summary>
/// Defines the possible objects that can be selected for export.
/// </summary>
public enum ExportSelection
{
	/// <summary>
	/// Represents TIA Portal V18.
	/// </summary>
	TiaPortalV18 = 4,
	/// <summary>
	/// Represents TIA Portal V19.
	/// </summary>
	TiaPortalV19 = 5,
	/// <summary>
	/// Represents TIA Portal V20.
	/// </summary>
	TiaPortalV20 = 6
}
