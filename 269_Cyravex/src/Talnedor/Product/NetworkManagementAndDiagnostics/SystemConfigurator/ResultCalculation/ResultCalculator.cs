/*
 * Turns the user's selections into a result solution graph with one device and its articles. It
 * runs either on a BackgroundWorker or synchronously through StartExternal. CreateAllDevices
 * builds a temporary solution and project, creates one device, adds article numbers from visible,
 * filled MLFB options on the chosen system's page, and builds preview devices. OnDoWork wraps that
 * step with cancellation and exception handling. OnRunWorkerCompleted raises Completed, and a
 * cancelled run becomes a failed result carrying the calculation-error text id.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.Graph;
using Cyravex.Logging;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ValueObjects;
using Cyravex.Talnedor.Product.NetworkManagementAndDiagnostics.SystemConfigurator.Core;

namespace Cyravex.Talnedor.Product.NetworkManagementAndDiagnostics.SystemConfigurator.ResultCalculation
{
    internal class ResultCalculator : ResultCalculatorBase
    {
        private readonly IGraph _model;

        public ResultCalculator(ServiceWrapperBase serviceWrapper, IGraph model) : base(serviceWrapper) => _model = model;

        /// <summary>
        /// The last SystemTypes entry selects Diagnostics and the first selects Management. Any
        /// other chooser value adds no articles.
        /// </summary>
        private void AddArticles(IDeviceFactory factory)
        {
            var systemChooserOption = StructureHelper.GetSystemChooserOption(_model);

            if (systemChooserOption.ValueIsEqualTo(ConstantLists.SystemTypes.Last()))
            {
                AddFromMlfbOption(factory, StructureHelper.GetDiagnosticsMlfbOption(_model));
                
                AddFromMlfbOption(factory, StructureHelper.GetDiagnosticsAnalyzerMlfbOption(_model));
                
                AddFromMlfbOption(factory, StructureHelper.GetDiagnosticsTapMlfbOption(_model));

                // Accessory articles are added after the main, analyzer and tap articles, in the
                // list's order.
                AddFromAccessoriesOption(factory, StructureHelper.GetDiagnosticsAccessoriesList(_model));
            }
            else if (systemChooserOption.ValueIsEqualTo(ConstantLists.SystemTypes.First()))
            {
                AddFromMlfbOption(factory, StructureHelper.GetManagementMlfbOption(_model));
            }
        }

        private void AddFromAccessoriesOption(IDeviceFactory factory, UserSelectionConfiguratorList option)
        {
            // A hidden list is skipped entirely, even if its elements hold values.
            if (!option.Visible)
            {
                return;
            }

            var accessories = UserSelectionConfiguratorListHelper.GetOrderedChildren(_model, option);

            foreach (var accessory in accessories)
            {
                var accessoryMlfbOption = StructureHelper.GetAccessoryMlfbOption(_model, accessory);

                AddFromMlfbOption(factory, accessoryMlfbOption);
            }
        }

        private void AddFromMlfbOption(IDeviceFactory factory, UserSelectionConfiguratorOptionalString option)
        {
            // Options that are hidden or empty contribute no article.
            if (option.IsVisibleAndHasValue())
            {
                factory.AddArticle(option.Value);
            }
        }

        protected override void CreateAllDevices(BackgroundWorker worker)
        {
            // Clearing messages left over from an earlier run stops them from failing this run.
            ErrorMessages.Clear();
            var projectName = ServiceWrapper.GetProgramText("NetworkManagementAndDiagnostics.ProjectName");
            ResultSolutionGraph = SolutionFactory.CreateGraphWithSolutionAndProject("tempSolution", projectName);
            MainProject = ProjectHelper.GetProjects(ResultSolutionGraph, ResultSolutionGraph.GetSolution()).First();
            var deviceFactory = ServiceWrapper.DeviceFactoryService.GetFactory("NetworkManagementAndDiagnostics", ResultSolutionGraph);
            // The device is created before AddArticles runs, which adds articles through the same
            // factory.
            deviceFactory.CreateDevice(MainProject, ServiceWrapper.GetDeviceTypeText("NetworkManagementAndDiagnostics"));

            AddArticles(deviceFactory);
            PreviewDevices = CreatePreviewDevices();
        }

        /// <summary>
        /// A failed result has no result graph and empty preview and warning lists.
        /// </summary>
        protected override ConfiguratorResultBase CreateFailedResult(IEnumerable<string> errorMessages) =>
            new() { ErrorMessages = errorMessages, Successful = false, PreviewDevices = Enumerable.Empty<PreviewDevice>(), WarningMessages = Enumerable.Empty<string>() };

        protected override ConfiguratorResultBase CreateSuccessfulResult() =>
            new()
            {
                PreviewDevices = PreviewDevices.ToList(),
                ErrorMessages = Enumerable.Empty<string>(),
                ResultGraph = ResultSolutionGraph,
                SubGraphRoots = GetSubGraphRoots(),
                Successful = true,
                WarningMessages = Enumerable.Empty<string>()
            };

        protected override void OnDoWork(object sender, DoWorkEventArgs e)
        {
            var worker = (BackgroundWorker)sender;
            // Detaching the handler means a reused worker will not call this method again on a
            // later run.
            worker.DoWork -= OnDoWork;

            try
            {
                CreateAllDevices(worker);

                // Cancellation is checked only once, after the whole calculation has finished.
                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }

                PreviewDevices = CreatePreviewDevices();

                e.Result = !ErrorMessages.Any() ? CreateSuccessfulResult() : CreateFailedResult(ErrorMessages);
            }
            catch (Exception ex)
            {
                // Any exception is logged, and the calculation-error text id is appended to any
                // messages already collected before the failed result is built.
                GLog.Error(this, ex);
                ErrorMessages.Add("NetworkManagementAndDiagnostics.CalculationError");

                e.Result = CreateFailedResult(ErrorMessages);
            }
        }

        protected override void OnRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            ConfiguratorResultBase result;

            if (!e.Cancelled)
            {
                // The as cast yields null if e.Result is not a ConfiguratorResultBase.
                result = e.Result as ConfiguratorResultBase;
            }
            else
            {
                result = CreateFailedResult(EnumerableExtensions.Yield("NetworkManagementAndDiagnostics.CalculationError"));
            }

            Completed?.Invoke(this, new ResultCalculatedEventArgsBase(result));
        }

        public override event EventHandler<ResultCalculatedEventArgsBase> Completed;

        /// <summary>
        /// Runs OnDoWork synchronously on a new worker that has no handlers attached.
        /// CancellationPending stays false, so this path never cancels. The result is rebuilt from
        /// ErrorMessages rather than taken from doWorkEventArgs.Result.
        /// </summary>
        public ConfiguratorResultBase StartExternal()
        {
            var backgroundWorker = new BackgroundWorker();
            var doWorkEventArgs  = new DoWorkEventArgs(null);

            try
            {
                OnDoWork(backgroundWorker, doWorkEventArgs);

                PreviewDevices = CreatePreviewDevices();

                return !ErrorMessages.Any() ? CreateSuccessfulResult() : CreateFailedResult(ErrorMessages);
            }
            catch (Exception ex)
            {
                // OnDoWork handles its own exceptions. This catch covers failures in the preview
                // or result creation that follow it.
                GLog.Error(this, ex);

                return CreateFailedResult(ErrorMessages);
            }
        }
    }
}
