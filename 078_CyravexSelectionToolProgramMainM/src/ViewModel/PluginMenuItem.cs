/*
 * Plain menu entry used for plugin, import and export menus; UiCommand forwards execution and
 * CanExecute to whatever Command holds when it is invoked.
 */
using Cyravex.Base.Prism.SelectionTool.Commands;
using Cyravex.Base.Prism.SelectionTool.Commands.Applications;
using Microsoft.Practices.Prism.Commands;
using System.Windows.Input;

namespace Cyravex.SelectionTool.Program.MainMenuBar.ViewModel
{
    public class PluginMenuItem
    {
        public PluginMenuItem()
        {
            // The lambdas read Command at call time, so Command can be assigned after
            // construction, as object initializers do; it must be set before the UI invokes the
            // command.
            UiCommand =
                new DelegateCommand<object>(p => Command.Execute(p), p => Command.CanExecute(p));
        }

        public string AutomationId { get; set; }

        public ApplicationCommand Command { get; set; }

        public object CommandParameter { get; set; }

        public string Header { get; set; }

        public object Icon { get; set; }

        public ICommand UiCommand { get; set; }
    }
}
