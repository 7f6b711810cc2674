// Toolbar controller of the drive overview (164's toolbar view model): group selector, sort mode, filter state, new axis, export, DC link delete.
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Frontend;
using Shared.Common.DomainModel.Commons;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration.EventHandler;
using Shared.Common.Infrastructure.ProjectExport.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.DriveOverview.UI.Backend;

public class DriveOverviewToolbarController : IController
{
    private readonly IProject _project;
    private readonly IProjectExporterFactory _projectExporterFactory;

    public DriveOverviewToolbarController(IProject project, ISizerNavigationService navigationService,
        ISizerModuleNameResolver moduleNameResolver, IChangeObserver changeObserver, IProjectExporterFactory projectExporterFactory)
    {
        _project = project;
        _projectExporterFactory = projectExporterFactory;
    }

    public event EventHandler GroupListChanged;

    /// <summary>True while at least one axis is hidden by the overview filter.</summary>
    public bool IsFilterActive => _project.GetAxes().Any(axis => axis.GetAxisIsFilteredInOverview());

    /// <summary>The group that new axes go into, kept in the project settings.</summary>
    public string SelectedGroupId
    {
        get => _project.ProjectSettings.ReadSetting<string>(ProjectSettingKeys.DriveOverviewToolbarSelectedGroupId);
        set => _project.ProjectSettings.SaveSetting(ProjectSettingKeys.DriveOverviewToolbarSelectedGroupId, value);
    }

    /// <summary>Index into the toolbar's sort modes, stored as the DriveOverViewSorting that the axis list reads.</summary>
    public int SelectedSortMode
    {
        get => (int)_project.ProjectSettings.ReadSetting<DriveOverViewSorting>(ProjectSettingKeys.DriveOverviewToolbarSelectedSortingMode);
        set => _project.ProjectSettings.SaveSetting(ProjectSettingKeys.DriveOverviewToolbarSelectedSortingMode, (DriveOverViewSorting)value);
    }

    /// <summary>Every group of the project, key = group id, value = its backslash-separated path.</summary>
    public IEnumerable<KeyValuePair<string, string>> GetGroups()
    {
        var groups = new List<KeyValuePair<string, string>>();
        foreach (var group in _project.GetGroups())
        {
            AddGroup(group, null, groups);
        }
        return groups;
    }

    private static void AddGroup(GroupInfo group, string parentPath, List<KeyValuePair<string, string>> groups)
    {
        var path = parentPath == null ? group.Name : parentPath + "\\" + group.Name;
        groups.Add(new KeyValuePair<string, string>(group.GroupID, path));
        foreach (var child in group.ChildItems ?? Enumerable.Empty<GroupInfo>())
        {
            AddGroup(child, path, groups);
        }
    }

    public void CreateAxisInGroupWithId(string groupId) => _project.CreateAxisInGroup(groupId);

    public void ProjectExport() => _projectExporterFactory.Create().Export();

    public void DeleteDcLink(string groupId) => _project.DeleteDCLink(groupId);

    public void Initialize()
    {
        _project.GroupCreatedOrRemoved += OnGroupCreatedOrRemoved;
    }

    public void Deinitialize()
    {
        _project.GroupCreatedOrRemoved -= OnGroupCreatedOrRemoved;
    }

    private void OnGroupCreatedOrRemoved(object sender, ObjectExistenceEventArgs e) => GroupListChanged?.Invoke(this, EventArgs.Empty);
}
