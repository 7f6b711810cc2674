/*
 * Placeholder item in the project view, backed by a new GhostItemIdentifiable, from which the user
 * can add a device, add a group or paste. Its commands are not built in the constructor. They are
 * built in Refresh, which calls CreateCommands and then the overridable AddCommands, so
 * InsertNewCommand stays null until the first Refresh. A new group is named through a modal popup
 * and created under the currently selected project.
 */
using System.Windows;
using Cyravex.Base.Prism.SelectionTool.Commands;
using Cyravex.Base.Prism.SelectionTool.Commands.Business;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Program.Modules.Projects.ViewModels.Popups;
using Cyravex.SelectionTool.Program.Modules.Projects.Views.Popups;
using Cyravex.SelectionTool.Program.Modules.Projects.Model;
using Cyravex.SelectionTool.Program.Modules.Projects.ValueObjects;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.SelectionTool.Program.Modules.Projects.ViewModels.Details
{
  internal class GhostItemViewModel : ProjectItemViewModelBase
  {
    public GhostItemViewModel(IPopupService popupService)
      : base(new GhostItemIdentifiable(), popupService)
    {
    }

    public DelegateCommand InsertNewCommand { get; private set; }

    /// <summary>
    /// Virtual so a subclass can replace these three entries with its own command set.
    /// </summary>
    protected virtual void AddCommands()
    {
      AllCommands.Add(CommandFactory.Create(ProjectsCommands.NewDevice, new DelegateCommand(OnOpenNewDeviceCommandExecute)));
      AllCommands.Add(CommandFactory.Create(ProjectsCommands.NewGroup, new DelegateCommand(OnShowNewGroupPopupCommandExecute)));
      AllCommands.Add(CommandFactory.Create(ProjectsCommands.Paste, new DelegateCommand(OnPasteCommandExecute, OnPasteCommandCanExecute)));
    }

    private void CreateCommands()
    {
      InsertNewCommand = new DelegateCommand(OnInsertNewCommandExecute);
    }

    /// <summary>
    /// Does nothing when no project is selected or the default group text is unavailable.
    /// </summary>
    private void CreateNewGroup(string userDefinedGroupName)
    {
      var targetProject = BusinessStateClient.GetSelectedProject();
      if (null == targetProject)
      {
        return;
      }
      var groupNameText = TextAppComponent.GetText("PortView.Group.Group");
      if (string.IsNullOrEmpty(groupNameText))
      {
        return;
      }
      // A name still equal to the localized default text is passed as null; any edited name is
      // passed unchanged.
      var projectName = groupNameText.Equals(userDefinedGroupName) ? null : userDefinedGroupName;
      new CreateProjectCommand { ProjectName = projectName, Target = targetProject}.Execute(null);
    }

    private void OnInsertNewCommandExecute()
    {
      ShowContextMenuBar = true;
      Messenger.Publish(new ContextBarMessage(this));
    }

    private void OnOpenNewDeviceCommandExecute()
    {
      GotoModule("NewDevice");
    }

    /// <summary>
    /// A fresh PasteCommand is built on every query and on every execute, so the command keeps no
    /// state between calls.
    /// </summary>
    private static bool OnPasteCommandCanExecute()
    {
      var command = new PasteCommand();
      return command.CanExecute(null);
    }

    private static void OnPasteCommandExecute()
    {
      var command = new PasteCommand();
      command.Execute(null);
    }

    private void OnShowNewGroupPopupCommandExecute()
    {
      var viewModel = new NewGroupViewModel();
      var popupResult = PopupService?.ShowModal<NewGroupView>(viewModel);
      // A missing popup service or any close state other than Ok creates no group.
      if (popupResult is null || popupResult.ResultState != PopupCloseStates.Ok)
      {
        return;
      }
      var groupName = viewModel.GroupName;
      CreateNewGroup(groupName);
    }

    public override void Refresh()
    {
      base.Refresh();
      CreateCommands();
      AddCommands();
    }
  }
}
