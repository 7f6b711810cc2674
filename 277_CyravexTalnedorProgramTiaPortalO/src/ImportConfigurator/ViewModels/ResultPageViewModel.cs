/*
 * Drives the import configurator's result page. StartCalculation runs a new ResultCalculator whose
 * completion stores the result and refreshes the page, while cancelling clears the finished flag
 * and restores the wrapper's local graph from its backup. Creating devices only proceeds for a
 * successful ImportConfiguratorResult: the conflict repair option from the HTTP session sets its
 * import mode, the wrapper is told devices were created, and an import command runs over the
 * result graph. Creation is also allowed whenever the local graph already holds a device.
 */
using Cyravex.Base.Prism.SelectionTool.Commands.Business;
using Cyravex.Base.Prism.SelectionTool.Commands.Business.ValueObjects;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.ServiceLocation;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ValueObjects;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Talnedor.Program.TiaPortalOpenness.Core;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;
using System.Linq;

namespace Cyravex.Talnedor.Program.TiaPortalOpenness.ImportConfigurator.ViewModels
{
    public class ResultPageViewModel : ResultPageViewModelBase
    {
        #region Fields

        private readonly IUserSelectionConfiguratorCore _core;
        private readonly ServiceWrapper _serviceWrapper;

        private ResultCalculator _calculator;

        #endregion

        #region Constructors

        public ResultPageViewModel(IUserSelectionConfiguratorCore core,
                                   UserSelectionConfiguratorComposition compositionModel,
                                   ServiceWrapper serviceWrapper) :
            base(core, compositionModel, "TiaPortal.ImportConfigurator", "/Program.TiaPortalOpenness;component/Views/Icons/")
        {
            _core = core;
            _serviceWrapper = serviceWrapper;
        }

        #endregion

        protected override void CancelCalculation()
        {
            CalculationFinished = false;

            // Without a backup the local graph is left as it is, even though the finished flag is
            // cleared.
            if (_serviceWrapper.BackUpGraph != null)
            {
                _serviceWrapper.LocalSolutionGraph = _serviceWrapper.BackUpGraph.CloneGraph();
            }
        }

        protected override void CreateDevices(Project project, string newProjectNameId, ConfiguratorResultBase result)
        {
            if (!result.Successful)
            {
                return;
            }

            var importResult = result as ImportConfiguratorResult;

            if (importResult == null)
            {
                return;
            }

            // The import mode has to be set from the session before Execute reads ImportMode
            // below.
            CheckConflictRepairOption(importResult);
           
            _serviceWrapper.DevicesSuccessfullyCreated();
            var importCommand = new ImportEngineeringProjectCommand();
            // The whole result graph goes in as one subgraph with no target.
            importCommand.SubGraphMetaInfos.Add(new SubGraphMetaInfo
            {
                SubGraph = result.ResultGraph,
                Target = null
            });

            importCommand.Execute(importResult.ImportMode);
        }

        /// <summary>
        /// The session holds the option as a JSON string; with no accessor or no stored value the
        /// result keeps its current import mode. TypeNameHandling.None makes the deserializer
        /// ignore embedded type names.
        /// </summary>
        private static void CheckConflictRepairOption(ImportConfiguratorResult importResult)
        {
            var context = ServiceLocator.Current.TryGetInstance<IHttpContextAccessor>();
            var conflictRepairSetting = context?.HttpContext.Session.GetString("ConflictRepairOption");

            if (conflictRepairSetting == null)
            {
                return;
            }

            var settings = new JsonSerializerSettings
            {
                TypeNameHandling = TypeNameHandling.None
            };

            var conflictRepairOption = conflictRepairSetting != null ? JsonConvert.DeserializeObject<string>(conflictRepairSetting, settings) : null;
            importResult.SetImportMode(conflictRepairOption);
        }

        /// <summary>
        /// Each start creates a fresh calculator over the wrapper's local graph; its result becomes the
        /// page's result when it completes.
        /// </summary>
        protected override void StartCalculation()
        {
            CalculationFinished = false;
            _calculator = new ResultCalculator(_serviceWrapper, _core);
            _calculator.Completed += OnCalculationCompleted;
            _calculator.Start();
        }

        private void OnCalculationCompleted(object sender, ResultCalculatedEventArgsBase e)
        {
            // Detaching from the calculator keeps it from calling this page again.
            if (_calculator != null)
                _calculator.Completed -= OnCalculationCompleted;

            Result = e.Result;
            RefreshAfterCalculation();
        }

        protected override string GetDefaultProjectName(Project parent, string defaultProjectNameId)
        {
            return string.Empty;
        }

        protected override bool OnCanCreateDevicesExecute()
        {
            // Any device in the local graph enables creation; otherwise the base class decides.
            if (_serviceWrapper.LocalSolutionGraph.GetIdentifiables<Device>().Any())
            {
                return true;
            }

            return base.OnCanCreateDevicesExecute();
        }

        public void PrepareBusinessStructure()
        {
            // Restores the local graph from the backup and clears the finished flag through
            // CancelCalculation.
            CancelCalculation();
        }

        public override void Refresh()
        {
            base.Refresh();

            // Removing the handler before adding it keeps exactly one ModelChanged subscription
            // however often Refresh runs.
            Core.ModelChanged -= OnModelChanged;
            NewProjectName = "NewProject";
            Core.ModelChanged += OnModelChanged;
        }

        public override void Reset()
        {
            // Reset detaches the handler that Refresh attaches, then restores the local graph and
            // clears preview articles before the base reset.
            Core.ModelChanged -= OnModelChanged;
            CancelCalculation();
            ResetPreviewArticles();
            base.Reset();
        }

    }
}
