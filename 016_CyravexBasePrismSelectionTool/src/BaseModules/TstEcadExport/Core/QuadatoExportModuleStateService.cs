// QuadatoExportModuleStateService: where the shell stands for the export tasks module (written from ExportTasksModule
// and ExportTasksButtonViewModel, with the states and view messages the shell's commands use).
using Cyravex.Base.Prism.SelectionTool.Messages;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.SelectionTool.States;
using Cyravex.Messaging;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.TstEcadExport.Core
{
    public class QuadatoExportModuleStateService : IQuadatoExportModuleStateService
    {
        private const string ExportTasksModuleName = "ExportTasks";

        private readonly IStateMachineClientApplication _stateMachineClientApplication;
        private readonly IMessenger _messenger;

        public QuadatoExportModuleStateService(IStateMachineClientApplication stateMachineClientApplication, IMessenger messenger)
        {
            _stateMachineClientApplication = stateMachineClientApplication;
            _messenger = messenger;
        }

        /// <summary>True while the export tasks module is the selected application module.</summary>
        public bool IsInExportTasksView()
        {
            return _stateMachineClientApplication.GetCurrentState() is ApplicationModuleSelectedState state
                   && state.AppModule == ExportTasksModuleName;
        }

        /// <summary>Leaves the module for the start (portal) view.</summary>
        public void GoToStartView()
        {
            _messenger.Publish(new PortalViewActivatedTechMessage(this));
        }
    }
}
