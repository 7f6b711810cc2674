/*
 * Imports devices from a TIA file into the current solution. Execute asks for a file through an
 * open-file dialog filtered on "tia" and reads it through the app component. It then asks the
 * application state machine to open the "DeviceImportModule" dialog for the currently selected
 * module, passing the read result along as AdditionalInformation. CanExecute allows the command
 * only while the solution graph resolved from the service locator has a solution. A cancelled
 * dialog or a null read result ends the command silently, with no message sent.
 */
using Cyravex.Base.Prism.SelectionTool.AppComponent;
using Cyravex.Base.Prism.SelectionTool.Commands;
using Cyravex.Base.SelectionTool.Message;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.SelectionTool.States;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.DesignPatterns;
using Cyravex.ServiceLocation;
using Forms = System.Windows.Forms;

namespace Cyravex.SelectionTool.Program.App;

public class ImportDeviceService : IImportDevicesService
{
    private readonly IAppComponent _appComponent;
    private readonly IDialogService _dialogService;
    private readonly IStateMachineClientApplication _stateMachineClientApplication;

    public ImportDeviceService(IDialogService dialogService, IStateMachineClientApplication stateMachineClientApplication, IAppComponent appComponent)
    {
        _dialogService = dialogService;
        _stateMachineClientApplication = stateMachineClientApplication;
        _appComponent = appComponent;
    }

    public bool CanExecute()
    {
        return ServiceLocator.Current.GetInstance<ISolutionGraph>().GetSolution() != null;
    }

    public void Execute()
    {
        // With no dialog service, dlg is null, so the comparison below is null != OK, which is
        // true, and the method returns.
        var dlg = _dialogService?.CreateOpenFileDialog("tia", null);
        if (dlg?.ShowDialog() != Forms.DialogResult.OK)
        {
            return;
        }

        // The app component is used through its ICommandContext interface, and the cast throws if
        // the instance does not implement it.
        var loadTiaSolutionResult = ((ICommandContext)_appComponent).ReadTiaFile(dlg.FileName, false, false);
        if(loadTiaSolutionResult == null)
        {
            return;
        }

        // If the current state is not an ApplicationModuleSelectedState, the module is null and
        // the message is still processed with a null module.
        var currentState = _stateMachineClientApplication.GetCurrentState() as ApplicationModuleSelectedState;
        var currentlySelectedModule = currentState?.AppModule;
        
        var message = new DialogModuleSelectedTechMessage(this, "DeviceImportModule", currentlySelectedModule, "Project")
        {
            AdditionalInformation = loadTiaSolutionResult,
        };
        _stateMachineClientApplication.Process(message);
    }
}
