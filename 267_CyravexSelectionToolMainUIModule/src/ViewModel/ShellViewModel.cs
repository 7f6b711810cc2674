// The shell window's view model (Shell.xaml.cs creates it with the start services): the window title and the workspace.
using Cyravex.Base.Prism.SelectionTool.AppComponent;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Services;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Rule;
using Cyravex.ServiceLocation;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.SelectionTool.MainUIModule.ViewModel
{
    /// <summary>
    /// Its only state is the title and the project view model, both set once in the constructor.
    /// </summary>
    public class ShellViewModel : ViewModelBase
    {
        public ShellViewModel(IPopupService popupService, IDialogService dialogService, IKeyboardService keyboardService,
                              IRuleEngineService rulesEngineService, IRulesEngine rulesEngine, IAppComponent appComponent,
                              ICommercialService commercialService, ICustomerSupportService customerSupportService)
        {
            // The title is read once from the IAppSettings that the service locator resolves, so
            // it must be resolvable before the shell is built, and later changes to the
            // application title do not reach this property.
            Title = ServiceLocator.Current.GetInstance<IAppSettings>().ApplicationTitle;
            // All services pass through unchanged; note that ProjectViewModel takes the dialog
            // service before the popup service, the reverse of this constructor's order.
            Project = new ProjectViewModel(dialogService, popupService, keyboardService, rulesEngineService, rulesEngine,
                                           appComponent, commercialService, customerSupportService);
        }

        public string Title { get; }

        public ProjectViewModel Project { get; }
    }
}
