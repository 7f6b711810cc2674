/*
 * Decides when PDF export is available and, when run, opens the shared print dialog through the
 * application state machine. CanExecute and Execute both read the current application state.
 * Execute turns that state into a source label, waits for pending operations, then sends a dialog
 * message while the base class's result handler is subscribed. OnPrintCompleted records a
 * statistics event once printing finishes.
 */
using Cyravex.Base.SelectionTool.Message;
using Cyravex.Base.SelectionTool.States;
using Cyravex.Logging;
using Cyravex.State;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Windows.Prism.Popup;
using Cyravex.Business.SelectionTool.Model;
using static Cyravex.Business.SelectionTool.Model.DeviceTypes;
using Cyravex.Business.SelectionTool.States;
using static Cyravex.Business.GlobalConstants;
using Cyravex.Base.Prism.SelectionTool.AppComponent;
using System.Linq;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Business
{
	public class PdfExportCommand : PrintCommandBase
	{
        public PdfExportCommand(IDialogService dialogService, IPopupService popupService, IAppComponent appComponent) : base(dialogService, popupService, appComponent)
        {
        }

        public override bool CanExecute(object parameter)
        {
            var appState = StateMachineClientApplication.GetCurrentState();

            // Export is offered in both the portal and project module states; any other state
            // disables it before the business state is read.
            if (!(appState is ModuleInPortalSelectedState) && !(appState is ModuleInProjectSelectedState))
                return false;

            var businessState = StateMachineClientBusiness.GetCurrentState();

            if (businessState is DevicesSelectedState deviceState)
            {
                var deviceTypeId = deviceState.Device.DeviceTypeId;

                // A selected device whose type is one of the plant configurations disables export,
                // whatever the solution graph holds.
                if (PlantConfigurations.All.Contains(deviceTypeId))
                    return false;
            }

            // Otherwise export needs at least one identifiable of type "Solution" in the graph.
            return SolutionGraph.ExistsIdentifiable(i => i.Type == "Solution");
        }

        public override void Execute(object parameter)
        {
            // If the current state is not a module-selected state, the cast yields null, both type
            // checks below fail, and the method returns without opening anything.
            var moduleSelectedState = StateMachineClientApplication.GetCurrentState() as ApplicationModuleSelectedState;

            string source;

            if (moduleSelectedState is ModuleInPortalSelectedState)
            {
                source = "Portal";
            }
            else if (moduleSelectedState is ModuleInProjectSelectedState)
            {
                source = "Project";
            }
            else
            {
                return;
            }

            if (!WaitForPendingOperations())
                return;

            var messageModuleSelected = new DialogModuleSelectedTechMessage(this, "PrintDialog", moduleSelectedState.AppModule, source, null, null)
            {
                AdditionalInformation = PrintMode.Project
            };

            GLog.Info(this, "OnPdfExportCommandExecute() > DialogModuleSelectedTechMessage: " + messageModuleSelected);

            // The result handler is attached only around the Process call and removed right after
            // it, so it does not stay subscribed between exports.
            Messenger.Subscribe<PrintDialogResultTechMessage>(PrintPdfExportDialogResult);

            StateMachineClientApplication.Process<DialogModuleSelectedTechMessage>(messageModuleSelected);

            Messenger.Unsubscribe<PrintDialogResultTechMessage>(PrintPdfExportDialogResult);
        }

        protected override void OnPrintCompleted()
        {
            StatisticsService.RecordAsync(StatisticsEventIds.PdfExportFinished);
        }
    }
}
