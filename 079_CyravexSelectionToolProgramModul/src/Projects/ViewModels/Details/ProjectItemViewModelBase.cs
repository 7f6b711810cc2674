/*
 * Base view model for one entry in a project's item list, wrapping an Identifiable such as a
 * device or project. The constructor resolves its services from the service locator, then builds
 * the command factory and the delegate commands. Because the base constructor runs first, derived
 * constructors can already use all of them. Copy, remove and migration commands each create a new
 * command instance per call. GotoModule and SelectIdentifiable send messages to the application
 * and business state machines.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool;
using Cyravex.Base.Prism.SelectionTool.Commands.Applications;
using Cyravex.Base.Prism.SelectionTool.Commands.Business;
using Cyravex.Base.SelectionTool.Message;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.SelectionTool.States;
using Cyravex.Base.Text;
using Cyravex.Base.Windows.SelectionTool;
using Cyravex.Business.SelectionTool.Messages;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Graph;
using Cyravex.Messaging;
using Cyravex.SelectionTool.Program.Modules.Projects.Helper;
using Cyravex.SelectionTool.Program.Modules.Projects.Model;
using Cyravex.ServiceLocation;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;
using Cyravex.Base.Prism.SelectionTool.Services;

namespace Cyravex.SelectionTool.Program.Modules.Projects.ViewModels.Details
{
    internal class ProjectItemViewModelBase : ViewModelBase
    {
        private bool _showContextMenuBar;

        /// <summary>
        /// Empty in this class; derived classes fill it, and Commands exposes only the visible
        /// entries.
        /// </summary>
        protected ObservableCollection<CommandViewModel> AllCommands { get; } = new ObservableCollection<CommandViewModel>();

        public ProjectItemViewModelBase(Identifiable identifiable, IPopupService popupService)
        {
            Identifiable = identifiable;
            Messenger = ServiceLocator.Current.GetInstance<IMessenger>();
            NavigationManager = ServiceLocator.Current.GetInstance<INavigationManager>();
            BusinessStateClient = ServiceLocator.Current.GetInstance<IStateMachineClientBusiness>();
            ApplicationStateClient = ServiceLocator.Current.GetInstance<IStateMachineClientApplication>();
            LocaleAppComponent = ServiceLocator.Current.GetInstance<ILocaleAppComponent>();
            SolutionGraph = ServiceLocator.Current.GetInstance<ISolutionGraph>();
            TextAppComponent = ServiceLocator.Current.GetInstance<ITextAppComponent>();
            ProductService = ServiceLocator.Current.GetInstance<IProductService>();
            PopupService = popupService;

            // Needs TextAppComponent, so it is created after the locator lookups.
            CommandFactory = new ProjectsCommandFactory(TextAppComponent);
            CreateCommands();
        }

        protected IStateMachineClientApplication ApplicationStateClient { get; }
        protected IStateMachineClientBusiness BusinessStateClient { get; }
        public DelegateCommand CloseContextMenuCommand { get; set; }
        protected ProjectsCommandFactory CommandFactory { get; }

        /// <summary>
        /// Filtered again on every read, so a visibility change shows once the binding reads the
        /// property again. No change notification is raised for this property here.
        /// </summary>
        public IEnumerable<CommandViewModel> Commands => AllCommands.Where(cmd => cmd.IsVisible());
        public DelegateCommand CopyIdentifiableCommand { get; set; }
        protected Identifiable Identifiable { get; }
        protected ILocaleAppComponent LocaleAppComponent { get; }
        protected IMessenger Messenger { get; }
        /// <summary>
        /// Reads straight through to Identifiable, so it throws if the item was built with a null
        /// Identifiable. The command handlers, by contrast, check for null.
        /// </summary>
        public string Name => Identifiable.Name;
        protected INavigationManager NavigationManager { get; }
        protected IPopupService PopupService { get; }
        protected IProductService ProductService { get; }
        public DelegateCommand RemoveIdentifiableCommand { get; set; }

        public bool ShowContextMenuBar
        {
            get => _showContextMenuBar;
            // Raises the notification even when the value does not change.
            set
            {
                _showContextMenuBar = value;
                RaisePropertyChanged("ShowContextMenuBar");
            }
        }



        public DelegateCommand ShowMigrationWizardCommand { get; set; }
        protected ISolutionGraph SolutionGraph { get; }
        protected ITextAppComponent TextAppComponent { get; }

        private void CreateCommands()
        {
            CopyIdentifiableCommand = new DelegateCommand(OnCopyIdentifiableCommandExecute, OnCopyIdentifiableCommandCanExecute);
            CloseContextMenuCommand = new DelegateCommand(OnCloseContextMenuCommandExecute);
            RemoveIdentifiableCommand = new DelegateCommand(OnRemoveIdentifiableCommandExecute, OnRemoveIdentifiableCommandCanExecute);
            ShowMigrationWizardCommand = new DelegateCommand(OnShowMigrationWizardCommandExecute, OnShowMigrationWizardCommandCanExecute);
        }

        protected void GotoDevice()
        {
            GotoModule("ProjectDeviceProperties");
        }

        /// <summary>
        /// Picks a target module and sends a state message that matches the current application
        /// state. Any state other than the three handled below throws ProjectsException.
        /// </summary>
        protected void GotoModule(string moduleName)
        {
            var currentState = ApplicationStateClient.GetCurrentState();

            // If its a device, we need to check if the device has the required module for our new view.
            if (Identifiable is Device device)
            {
                // Fallback for devices: if the device's module list is not empty and lacks the
                // requested id, the first listed id is used instead. For example, requesting
                // ProjectDeviceProperties with modules Overview and Ports leads to Overview. An
                // empty list keeps the requested id.
                var availModules = ServiceLocator.Current.GetInstance<IProductApplicationService>().GetModules(device, SolutionGraph).Select(m => m.ModuleId).ToList();
                if (availModules.Any() && !availModules.Contains(moduleName))
                {
                    moduleName = availModules.First();
                }
            }


            // The project-module state gets a project message, while the portal and dialog states
            // both send a portal message. Each branch returns after one update.
            if (currentState is ModuleInProjectSelectedState)
            {
                ProjectsHelper.UpdateApplicationState(ApplicationStateClient, new ProjectModuleSelectedTechMessage(this, moduleName));
                return;
            }

            if (currentState is ModuleInPortalSelectedState)
            {
                ProjectsHelper.UpdateApplicationState(ApplicationStateClient, new PortalModuleSelectedTechMessage(this, moduleName));
                return;
            }

            if (currentState is ModuleInDialogSelectedState)
            {
                ProjectsHelper.UpdateApplicationState(ApplicationStateClient, new PortalModuleSelectedTechMessage(this, moduleName));
                return;
            }

            throw new ProjectsException($"No processing information for state {currentState}.");
        }

        protected void GotoProjects()
        {
            GotoModule("Projects");
        }

        private void OnCloseContextMenuCommandExecute()
        {
            ShowContextMenuBar = false;
        }

        /// <summary>
        /// A new CopyCommand is made for each check and each run. Identifiable is passed as the
        /// parameter even when it is null, but the execute side skips null.
        /// </summary>
        private bool OnCopyIdentifiableCommandCanExecute()
        {
            return new CopyCommand().CanExecute(Identifiable);
        }

        private void OnCopyIdentifiableCommandExecute()
        {
            if (null == Identifiable)
            {
                return;
            }

            new CopyCommand().Execute(Identifiable);
        }

        private bool OnRemoveIdentifiableCommandCanExecute()
        {
            return new RemoveCommand().CanExecute(Identifiable);
        }

        private void OnRemoveIdentifiableCommandExecute()
        {
            if (null == Identifiable)
            {
                return;
            }

            new RemoveCommand().Execute(Identifiable);
        }

        protected virtual bool OnShowMigrationWizardCommandCanExecute()
        {
            // Virtual so derived items can replace the migration behaviour; the base passes null
            // as the command parameter.
            return new ShowMigrationWizardCommand().CanExecute(null);
        }

        protected virtual void OnShowMigrationWizardCommandExecute()
        {
            new ShowMigrationWizardCommand().Execute(null);
        }

        /// <summary>
        /// Devices are checked first and get a DevicesSelectedMessage, and projects get a
        /// ProjectsSelectedMessage. Any other Identifiable type leaves the business state
        /// unchanged.
        /// </summary>
        private void SelectIdentifiable(Identifiable identifiable)
        {
            if (null == identifiable)
            {
                return;
            }

            if (identifiable is Device device)
            {
                ProjectsHelper.UpdateBusinessState(BusinessStateClient, new DevicesSelectedMessage(this, device));
                return;
            }

            if (identifiable is Project project)
            {
                ProjectsHelper.UpdateBusinessState(BusinessStateClient, new ProjectsSelectedMessage(this, project));
            }
        }

        /// <summary>
        /// Entry point for derived classes. The private overload checks for null as well, so a null
        /// Identifiable never selects anything.
        /// </summary>
        protected void SelectIdentifiable()
        {
            if (null == Identifiable)
            {
                return;
            }

            SelectIdentifiable(Identifiable);
        }
    }
}
