/*
 * Popup state for naming a new group. The name starts as the localized "PortView.Group.Group"
 * text, and the create command is enabled only while the name is non-empty.
 */
using Cyravex.ServiceLocation;
using Cyravex.Text;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.SelectionTool.Program.Modules.Projects.ViewModels.Popups
{
  internal class NewGroupViewModel : BasePopupViewModel
  {
    private string _groupName;

    public NewGroupViewModel()
    {
      var textProvider = ServiceLocator.Current.GetInstance<ITextProvider<string>>();

      _groupName = textProvider.GetText("PortView.Group.Group");
    }

    public string GroupName
    {
      get => _groupName;
      set
      {
        _groupName = value;
        RaisePropertyChanged("GroupName");
        // Re-queries OnCreateCommandCanExecute so that clearing the name disables creation.
        RefreshCommands();
      }
    }

    protected override bool OnCreateCommandCanExecute()
    {
      return !string.IsNullOrEmpty(_groupName);
    }
  }
}
