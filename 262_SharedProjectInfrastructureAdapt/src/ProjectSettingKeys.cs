/*
 * String keys for the drive overview toolbar's selected group id and sorting mode settings.
 */
namespace Shared.Project.Infrastructure.Adapter.Interfaces;

public static class ProjectSettingKeys
{
    public const string DriveOverviewToolbarSelectedGroupId = "DriveOverviewToolbar_SelectedGroupId";
    public const string DriveOverviewToolbarSelectedSortingMode = "DriveOverviewToolbar_SelectedSortingMode";
}
