/*
 * Wraps one sidebar plugin module as a toggle button, taking its id, icon and localized tooltip
 * from the module. The command toggles that module's sidebar, and IsSideBarActive holds the
 * button's active state.
 */
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.Commands.Applications;
using Cyravex.Plugin;
using Cyravex.Windows.Prism;
using System.Windows.Input;

namespace Cyravex.SelectionTool.Program.MainMenuBar.ViewModel
{
    public class SideBarCommandViewModel : ViewModelBase
    {
        private readonly ILocaleAppComponent _localeAppComponent;
        private readonly SideBarPluginModule _sidebar;
        private bool _isSideBarActive;

        public SideBarCommandViewModel(ILocaleAppComponent localeAppComponent, SideBarPluginModule sidebar)
        {
            _localeAppComponent = localeAppComponent;
            _sidebar = sidebar;

            // The toggle command is built once, from the module id, and captured by the delegate;
            // the delegate ignores any command parameter.
            var toggleCpdAssistantCommand = new ToggleSideBarCommand(sidebar.ModuleId);
            Command = new DelegateCommand(() => toggleCpdAssistantCommand.Execute(null));
        }

        public string AutomationId => $"ShowSideBar_Button_{ModuleId}";

        public ICommand Command { get; }

        public object Icon => _sidebar.Icon;

        public bool IsSideBarActive
        {
            get => _isSideBarActive;

            set
            {
                // Returning early on an equal value avoids raising a redundant change
                // notification.
                if (_isSideBarActive == value)
                {
                    return;
                }

                _isSideBarActive = value;
                OnPropertyChanged("IsSideBarActive");
            }
        }

        public string ModuleId => _sidebar.ModuleId;

        /// <summary>
        /// The title is looked up with the current culture on each read, but no notification is
        /// raised for this property when the culture changes.
        /// </summary>
        public string ToolTip => _sidebar.GetTitle(_localeAppComponent.CurrentCulture);
    }
}
