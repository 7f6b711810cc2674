/*
 * Presents one group (a Project) in the project view. It shows a summary of the group's sub-groups
 * and devices and its last write time. It registers open, edit, copy and remove commands. Editing
 * opens a modal popup seeded from the project. When that popup closes as Successful, the edited
 * values are written back to the project and change notifications are raised for Name,
 * LastWriteTime and GroupItemDetails, so bound views update.
 */
using System.Windows;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Program.Modules.Projects.Helper;
using Cyravex.SelectionTool.Program.Modules.Projects.ViewModels.Popups;
using Cyravex.SelectionTool.Program.Modules.Projects.Views.Popups;
using Cyravex.SelectionTool.Program.Modules.Projects.Model;
using Cyravex.SelectionTool.Program.Modules.Projects.ValueObjects;
using Cyravex.Text;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.SelectionTool.Program.Modules.Projects.ViewModels.Details
{
  internal class GroupItemViewModel : ProjectItemViewModelBase
  {
    public GroupItemViewModel(Identifiable identifiable, IPopupService popupService)
      : base(identifiable, popupService)
    {
      // Must run before the registrations below, because they read OpenGroupCommand and
      // EditGroupCommand.
      CreateCommands();
      AllCommands.Add(CommandFactory.Create(ProjectsCommands.OpenGroup, OpenGroupCommand));
      AllCommands.Add(CommandFactory.Create(ProjectsCommands.EditGroup, EditGroupCommand));
      AllCommands.Add(CommandFactory.Create(ProjectsCommands.Copy, CopyIdentifiableCommand));
      AllCommands.Add(CommandFactory.Create(ProjectsCommands.Remove, RemoveIdentifiableCommand));
    }

    public DelegateCommand EditGroupCommand { get; set; }

    public ExtensibleGroup ExtensibleGroup => Identifiable as ExtensibleGroup;

    /// <summary>
    /// Builds the summary from the counts in SolutionGraph. For example, 2 sub-groups and 3 devices
    /// give "2 &lt;Groups text&gt; / 3 &lt;Devices text&gt;". If only one count is nonzero, only
    /// its part is shown, because the other part is null. If both counts are zero, concatenating
    /// two nulls yields an empty string.
    /// </summary>
    public string GroupItemDetails
    {
      get
      {
        var targetProject = Identifiable as Project;
        if (null == targetProject)
        {
          return null;
        }

        var subProjectsCount = ProjectsHelper.GetSubProjectsCount(SolutionGraph, targetProject);
        var subDevicesCount = ProjectsHelper.GetSubDevicesCount(SolutionGraph, targetProject);
        var subGroupsText = GetSubGroupsText(subProjectsCount);
        var subDevicesText = GetSubDevicesText(subDevicesCount);

        if (subProjectsCount > 0 && subDevicesCount > 0) return subGroupsText + " / " + subDevicesText;

        return subGroupsText + subDevicesText;
      }
    }

    /// <summary>
    /// Null when the identifiable is not a Project; otherwise the time is formatted with the
    /// current culture's date and time format.
    /// </summary>
    public string LastWriteTime => (Identifiable as Project)?.LastWriteTime.ToString(LocaleAppComponent.CurrentCulture.DateTimeFormat);

    public DelegateCommand OpenGroupCommand { get; set; }
    public DelegateCommand OpenSettingsCommand { get; set; }

    /// <summary>
    /// An empty or null name leaves the project unchanged. The editor, application and notes values
    /// are stored under their string keys even when they are null.
    /// </summary>
    private void ChangeGroup(string? groupName, string? groupEditor, string? groupApplication, string? groupNotice)
    {
      if (string.IsNullOrEmpty(groupName))
      {
        return;
      }
      var targetProject = Identifiable as Project;
      if (null == targetProject)
      {
        return;
      }
      targetProject.Name = groupName;
      targetProject["Editor"] = groupEditor;
      targetProject["Application"] = groupApplication;
      targetProject["ItemNotes"] = groupNotice;
      
      RefreshProperties();
    }

    private void CreateCommands()
    {
      OpenGroupCommand = new DelegateCommand(OnOpenGroupCommandExecute);
      EditGroupCommand = new DelegateCommand(OnEditGroupCommandExecute);
      OpenSettingsCommand = new DelegateCommand(OnOpenSettingsCommandExecute);
    }

    /// <summary>
    /// Zero yields null so the caller can skip this part. A count of 1 uses the singular text key
    /// and any other count uses the plural key.
    /// </summary>
    private string GetSubDevicesText(int subDevicesCount)
    {
      if (subDevicesCount == 0)
      {
        return null;
      }
      if (subDevicesCount == 1)
      {
        return $"{subDevicesCount} {TextAppComponent.GetText("PortView.Solutions.Device")}";
      }
      return $"{subDevicesCount} {TextAppComponent.GetText("PortView.Solutions.Devices")}";
    }

    private string GetSubGroupsText(int subGroupsCount)
    {
      if (subGroupsCount == 0)
      {
        return null;
      }
      if (subGroupsCount == 1)
      {
        return $"{subGroupsCount} {TextAppComponent.GetText("PortView.Group.Group")}";
      }
      return $"{subGroupsCount} {TextAppComponent.GetText("PortView.Group.Groups")}";
    }

    private void OnEditGroupCommandExecute()
    {
      var targetProject = Identifiable as Project;
      if (null == targetProject)
      {
        return;
      }
      var viewModel = new EditGroupViewModel(targetProject);
      var popupResult = PopupService?.ShowModal<EditGroupView>(viewModel);
      // Only the Successful close state applies the edits; cancelling or a missing popup service
      // leaves the project untouched.
      if (popupResult is null || popupResult.ResultState != PopupCloseStates.Successful)
      {
        return;
      }
      ChangeGroup(viewModel.GroupName, viewModel.GroupEditor, viewModel.GroupApplication, viewModel.GroupNotice);
    }

    private void OnOpenGroupCommandExecute()
    {
      SelectIdentifiable();
    }

    private void OnOpenSettingsCommandExecute()
    {
      ShowContextMenuBar = true;
      Messenger.Publish(new ContextBarMessage(this));
    }

    /// <summary>
    /// The names raised here must match the property names bound in the view, or the view will not
    /// refresh after an edit.
    /// </summary>
    private void RefreshProperties()
    {
      RaisePropertyChanged("Name");
      RaisePropertyChanged("LastWriteTime");
      RaisePropertyChanged("GroupItemDetails");
    }
  }
}
