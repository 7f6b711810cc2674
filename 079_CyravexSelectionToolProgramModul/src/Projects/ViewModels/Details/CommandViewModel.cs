/*
 * Base view model for one command bar entry. It holds the bound command, icon, bar position and
 * text, and subclasses override visibility and how execute and can-execute reach the command.
 */
using System.Windows.Input;
using Cyravex.Windows.Controls.ItemsControl;
using Cyravex.Windows.Prism;

namespace Cyravex.SelectionTool.Program.Modules.Projects.ViewModels.Details
{
  internal class CommandViewModel : ViewModelBase
  {
    public ICommand Command { get; set; }

    public object IconSource { get; set; }

    public BarItemPosition Position { get; set; }

    public string Text { get; set; }

    public virtual bool IsVisible() => true;

    protected virtual bool OnCanExecuteCommand() => Command.CanExecute(null);

    protected virtual void OnExecuteCommand() => Command.Execute(null);
  }
}
