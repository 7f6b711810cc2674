/*
 * Provides the feedback dialog in one of two forms chosen by edition: EghFeedbackViewModel when
 * IEditionsService reports the Egh edition, and FeedbackViewModel otherwise. The constructor
 * subscribes to "Feedback" dialog states. Initialize builds one view model and registers it with
 * the navigation manager under that name. Each handled dialog state gets a fresh view model shown
 * modally, after which the state machine returns to the background project module or to waiting
 * for input.
 */
namespace Cyravex.SelectionTool.Program.Modules.Feedback
{
    #region Using

    using Microsoft.Practices.Prism.Modularity;
    using System;

    using Cyravex.Business.SelectionTool.Services.Editions;
    using Cyravex.Base.Locale;

    using Cyravex.Base.Prism.SelectionTool;
    using Cyravex.Base.SelectionTool.Services;
    using Cyravex.Base.Text;

    using Cyravex.Base.Windows.Prism;
    using Cyravex.Base.Windows.Prism.Dialogs;
    using Cyravex.Base.SelectionTool.States;
    using Cyravex.Base.SelectionTool.Message;
    using Cyravex.Messaging;
    using Microsoft.Practices.Unity;
    using Cyravex.SelectionTool.Program.Modules.Feedback.View;
    using Cyravex.Base.Prism.SelectionTool.BaseModules.Feedback;
    using Cyravex.Windows.Prism;
    using Cyravex.Base.Prism.SelectionTool.Services;

    #endregion

    public class FeedbackModule : IModule
    {
        #region Attributes

        private readonly IDialogService _dialogService;
        private readonly IEditionsService _editionsService;
        private readonly ILocaleAppComponent _localeAppComponent;
        private readonly IMessenger _messenger;
        private readonly INavigationManager _navigationManager;
        private readonly IStateMachineClientApplication _stateMachineClientApplication;
        private readonly ITextAppComponent _textAppComponent;
        /// <summary>
        /// The instance registered with the navigation manager; the dialog path does not use it.
        /// </summary>
        private Cyravex.Base.Windows.Prism.DialogViewModelBase _feedbackViewModel;

        #endregion

        #region Constructors

        /// <summary>
        /// Default Constructor (Used for IoC)
        /// </summary>
        public FeedbackModule(
            INavigationManager navigationManager,
            IUnityContainer diContainer,
            IDialogService dialogService,
            IEditionsService editionsService,
            IMessenger messenger,
            ILocaleAppComponent localeAppComponent,
            ITextAppComponent textAppComponent)
        {
            _navigationManager = navigationManager;
            _dialogService = dialogService;
            _editionsService = editionsService;
            _messenger = messenger;
            _localeAppComponent = localeAppComponent;
            _textAppComponent = textAppComponent;

            // The state machine comes from the injected container and the subscription is made
            // here, so it is active from construction, before Initialize runs.
            _stateMachineClientApplication = diContainer.Resolve<IStateMachineClientApplication>();
            _stateMachineClientApplication.Subscribe(new Action<ModuleInDialogSelectedState>(OnModuleInProjectSelectedState), (state) => state.AppModule == ViewModel.FeedbackViewModel.ApplikationModuleName);
        }

        #endregion

        #region Properties

        #endregion

        #region Methods

        /// <summary>
        /// Gibt das FeedbackViewModel abhängig der Edition zurück
        /// </summary>
        private DialogViewModelBase GetFeedbackViewModel()
        {
            // The Egh view model takes no arguments and gets its services from the service
            // locator; the other receives them from this module.
            if (_editionsService.IsEghEdition)
            {
                return new ViewModel.EghFeedbackViewModel();
            }
            else
            {
                return new ViewModel.FeedbackViewModel(_messenger, _editionsService, _localeAppComponent, _textAppComponent);
            }
        }

        /// <summary>
        /// Notification for Modul is registering
        /// </summary>
        public void Initialize()
        {
            _feedbackViewModel = GetFeedbackViewModel();

            // Registration uses FeedbackViewModel's module name even for the Egh view model; both
            // constants are "Feedback".
            _navigationManager.RegisterModule(ViewModel.FeedbackViewModel.ApplikationModuleName, _feedbackViewModel);
        }

        /// <summary>
        /// Called if the module project type selected
        /// </summary>
        private void OnModuleInProjectSelectedState(ModuleInDialogSelectedState state)
        {
            // Null states and other module names are ignored, in addition to the subscription
            // filter.
            if (null != state && ViewModel.FeedbackViewModel.ApplikationModuleName == state.AppModule)
            {
                // Creates a new view model for each dialog, separate from the registered one; the
                // state message is processed only after ShowModalDialog returns.
                _dialogService.ShowModalDialog<FeedbackDialogWindow>(null, GetFeedbackViewModel());
                // Any non-empty background module goes back through
                // ProjectModuleSelectedTechMessage, whatever the view; otherwise the application
                // waits for input.
                if (!string.IsNullOrEmpty(state.BackgroundAppModule))
                {
                    _stateMachineClientApplication.Process(new ProjectModuleSelectedTechMessage(this, state.BackgroundAppModule));
                }
                else
                {
                    _stateMachineClientApplication.Process(new ApplicationWaitingForInputMessage(this));
                }
            }
        }

        #endregion
    }
}
