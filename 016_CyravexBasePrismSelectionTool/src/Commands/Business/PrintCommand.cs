/*
 * Decides when printing is available and opens the print dialog for the selected project module,
 * passing a print mode and an optional root item. Unlike PDF export, printing is limited to the
 * project module state. Execute and OnPrintCompleted derive the mode from the module name by the
 * same rule, so the dialog request and the recorded statistic agree. The base class's dialog
 * result handler is attached only while the state machine processes the request.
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
using Cyravex.Graph;
using static Cyravex.Business.GlobalConstants;
using Cyravex.Base.Prism.SelectionTool.AppComponent;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Business
{
	public class PrintCommand : PrintCommandBase
	{
        public PrintCommand(IDialogService dialogService, IPopupService popupService, IAppComponent appComponent) : base(dialogService, popupService, appComponent)
        {
        }

        public override bool CanExecute(object parameter)
        {
            var appState = StateMachineClientApplication.GetCurrentState();

            // Portal module states disable printing, so only a project module state passes this
            // check.
            if (!(appState is ModuleInProjectSelectedState))
                return false;

            var businessState = StateMachineClientBusiness.GetCurrentState();

            if (businessState is DevicesSelectedState deviceState)
            {
                var deviceTypeId = deviceState.Device.DeviceTypeId;

                if (PlantConfigurations.All.Contains(deviceTypeId))
                    return false;
            }

            return SolutionGraph.ExistsIdentifiable(i => i.Type == "Solution");
        }

        public override void Execute(object parameter)
        {
            var moduleSelectedState = StateMachineClientApplication.GetCurrentState() as ApplicationModuleSelectedState;

            if (!(moduleSelectedState is ModuleInProjectSelectedState))
                return;

            if (!WaitForPendingOperations())
                return;

            // The module name "OrderList" selects the order list mode; every other module prints
            // as a project.
            var printMode = moduleSelectedState.AppModule == "OrderList" ? PrintMode.OrderList : PrintMode.Project;

            var messageModuleSelected = new DialogModuleSelectedTechMessage(this, "PrintDialog", moduleSelectedState.AppModule, "Project", null, null)
            {
                AdditionalInformation = new PrintMessageAdditionalInformation()
                {
                    Mode = printMode,
                    Root = parameter as Identifiable
                }
            };

            GLog.Info(this, "OnPrintExecute() > DialogModuleSelectedTechMessage: " + messageModuleSelected);

            // The handler is subscribed just before Process and removed right after it, so it is
            // attached only while the dialog request is being handled.
            Messenger.Subscribe<PrintDialogResultTechMessage>(PrintPdfExportDialogResult);

            StateMachineClientApplication.Process<DialogModuleSelectedTechMessage>(messageModuleSelected);

            Messenger.Unsubscribe<PrintDialogResultTechMessage>(PrintPdfExportDialogResult);
        }

        protected override void OnPrintCompleted()
        {
            // Re-read the state to record statistics with the correct mode.
            if (!(StateMachineClientApplication.GetCurrentState() is ModuleInProjectSelectedState moduleSelectedState))
                return;

            // This line is reached only while the current state is still a project module;
            // otherwise no print statistic is recorded. The mode is recomputed here with the same
            // rule as in Execute.
            var printMode = moduleSelectedState.AppModule == "OrderList" ? PrintMode.OrderList : PrintMode.Project;
            // For module "OrderList" this gives the pair ("Mode", "OrderList"); any other module
            // gives ("Mode", "Project").
            var parameters = new KeyValuePair<string, string>("Mode", printMode.ToString());
            StatisticsService.RecordAsync(StatisticsEventIds.PrintFinished, parameters);
        }
    }
}
