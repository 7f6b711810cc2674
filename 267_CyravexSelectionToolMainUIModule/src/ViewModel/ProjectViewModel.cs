/*
 * Builds the project screen. The constructor creates the main menu bar from the injected services,
 * while the solution navigation, module navigation and right side bar arrive later as
 * NavigationTechMessage messages through the messenger. OnNavigatorRegisteredEvent routes each
 * message by its NavigationType string into the matching property, whose setter raises
 * PropertyChanged so bound views pick up the new view model.
 */
using Cyravex.Base.Prism.SelectionTool.Messages;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Messaging;
using Cyravex.Rule;
using Cyravex.SelectionTool.Program.MainMenuBar.ViewModel;
using Cyravex.SelectionTool.Program.Navigation.SideBars.ViewModels;
using Cyravex.ServiceLocation;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;
using Cyravex.Base.Prism.SelectionTool.AppComponent;
using MainMenuBarViewModel = Cyravex.SelectionTool.Program.MainMenuBar.ViewModel.MainMenuBarViewModel;

namespace Cyravex.SelectionTool.MainUIModule.ViewModel
{
    public class ProjectViewModel: Base.Windows.Prism.ModuleViewModelBase
    {
    
        #region Fields

        private ViewModelBase _moduleNavigation;

        private RightSideBarViewModel _rightSideBar;

        private ViewModelBase _solutionNavigation;

        #endregion Fields

        #region Constructors

        public ProjectViewModel(IDialogService dialogService, IPopupService popupService, IKeyboardService keyboardService, IRuleEngineService rulesEngineService, IRulesEngine rulesEngine, IAppComponent appComponent, ICommercialService commercialService, ICustomerSupportService customerSupportService) : base("SH.PJVM.1", null, null)
        {
            var messenger = ServiceLocator.Current.GetInstance<IMessenger>();
            // If the locator yields no messenger, nothing subscribes and the three navigation
            // properties stay null.
            messenger?.Subscribe<NavigationTechMessage>(OnNavigatorRegisteredEvent);

            // The menu bar gets the same eight services as this constructor and stays fixed for
            // the view model's lifetime.
            MainMenuBar = new MainMenuBarViewModel(dialogService, popupService, keyboardService, rulesEngineService, rulesEngine, appComponent, commercialService,customerSupportService);
        }

        #endregion Constructors

        #region Properties

        public ViewModelBase MainMenuBar { get; }

        public ViewModelBase ModuleNavigation
        {
            get => _moduleNavigation;
            set
            {
                _moduleNavigation = value;
                RaisePropertyChanged("ModuleNavigation");
            }
        }

        public RightSideBarViewModel RightSideBar
        {
            get => _rightSideBar;
            set
            {
                // Unlike the other two setters, this one skips the notification when the same
                // instance is assigned again.
                if (_rightSideBar == value)
                {
                    return;
                }

                _rightSideBar = value;
                RaisePropertyChanged("RightSideBar");
            }
        }

        public ViewModelBase SolutionNavigation
        {
            get => _solutionNavigation;
            set
            {
                _solutionNavigation = value;
                RaisePropertyChanged("SolutionNavigation");
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Messages with any other NavigationType are ignored, and the string match is
        /// case-sensitive.
        /// </summary>
        private void OnNavigatorRegisteredEvent(Base.Prism.SelectionTool.Messages.NavigationTechMessage navigationTechMessage)
        {
            switch (navigationTechMessage.NavigationType)
            {
                case "SolutionNavigationViewModel":
                    SolutionNavigation = navigationTechMessage.ViewModel;
                    break;
                case "ModuleNavigationViewModel":
                    ModuleNavigation = navigationTechMessage.ViewModel;
                    break;
                case "RightSideBar":
                    // The as cast yields null for a view model of another type, so such a message
                    // clears the right side bar instead of failing.
                    RightSideBar = navigationTechMessage.ViewModel as RightSideBarViewModel;
                    break;
            }
        }

        #endregion Methods
    }
}
