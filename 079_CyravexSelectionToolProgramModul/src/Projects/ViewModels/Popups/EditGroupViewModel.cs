/*
 * Popup state for editing a group. The name, editor, application and notes are copied from the
 * project's Name and its "Editor", "Application" and "ItemNotes" entries. The popup offers a notes
 * character counter, and accepting is enabled only while the name is non-empty. The edited values
 * are read back by the caller; this class does not write them to the project.
 */
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.SelectionTool.Program.Modules.Projects.ViewModels.Popups
{
  internal class EditGroupViewModel : BasePopupViewModel
  {
    private readonly Cyravex.Business.SelectionTool.Model.Project _group;
    private string _groupEditor;
    private string _groupName;
    private string _groupApplication;
    private string _groupNotice;

    public EditGroupViewModel(Cyravex.Business.SelectionTool.Model.Project group)
    {
      _group = group;
      // Fields are filled directly rather than through the setters, so no property change or
      // command refresh is raised during construction.
      DefineProperties();
      // A missing notes value starts the counter at 0.
      ItemNotesLength = GroupNotice?.Length ?? 0;
    }

    public string GroupEditor
    {
      get => _groupEditor;
      set
      {
        _groupEditor = value;
        RaisePropertyChanged("GroupEditor");
      }
    }

    public string GroupApplication
    {
      get => _groupApplication;
      set
      {
        _groupApplication = value;
        RaisePropertyChanged("GroupApplication");
        // Refreshes command state whenever the application or name changes, so the accept button's
        // enabled state follows the name.
        RefreshCommands();
      }
    }

    public string GroupName
    {
      get => _groupName;
      set
      {
        _groupName = value;
        RaisePropertyChanged("GroupName");
        RefreshCommands();
      }
    }

    public string GroupNotice
    {
      get => _groupNotice;
      set
      {
        _groupNotice = value;
        UpdateItemNoteCharCount();
        RaisePropertyChanged("GroupNotice");
      }
    }

    private void UpdateItemNoteCharCount()
    {
      ItemNotesLength = GroupNotice.Length;
      RaisePropertyChanged(nameof(ItemNoteCharacterCount));
    }

    public int ItemNotesLength { get; set; }

    /// <summary>
    /// Shows the current length over a fixed 1500; for example, notes of 3 characters render as
    /// "3/1500".
    /// </summary>
    public string ItemNoteCharacterCount => $"{ItemNotesLength}/{1500}";

    private void DefineProperties()
    {
      _groupName = _group.Name;
      _groupEditor = _group["Editor"] as string;
      _groupApplication = _group["Application"] as string;
      _groupNotice = _group["ItemNotes"] as string;
    }

    protected override bool OnAcceptCommandCanExecute()
    {
      return !string.IsNullOrEmpty(_groupName);
    }
  }
}
