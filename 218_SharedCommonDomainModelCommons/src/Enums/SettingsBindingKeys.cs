namespace Shared.Common.DomainModel.Commons.Enums;

/// <summary>
/// Defines keys used for settings binding in a size download context.
/// Each key is associated with a specific user setting that can be persisted and retrieved during the session.
/// </summary>
public enum SettingsBindingKeys
{
	/// <summary>
	/// Each key names one persisted user setting, so keys must stay unique and stable.
	/// </summary>
	NavigateHelperEnable,
	DcLinkArrangementZoomLevel,
	DimensionZoomLevel,
	DriveCliqTopologyZoomLevel,
}
