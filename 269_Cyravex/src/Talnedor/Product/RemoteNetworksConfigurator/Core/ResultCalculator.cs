/*
 * Turns the current option graph into a result solution graph filled with devices. This happens
 * either on a BackgroundWorker through OnDoWork and OnRunWorkerCompleted, or synchronously through
 * the public CreateAllDevices. Both paths clear ErrorMessages, create a new solution graph with a
 * project named from program text, and keep its first project as MainProject. A
 * RemoteNetworksDeviceCreator then fills it whenever GetDeviceCreator returns one.
 * GetDeviceCreator records an error key and returns null when no remote network is selected or the
 * VPN-exceeded flag is true. The background path turns recorded errors, exceptions and
 * cancellation into a failed result before raising Completed.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Graph;
using Cyravex.Logging;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ValueObjects;
using Cyravex.Talnedor.Product.RemoteNetworksConfigurator.Core.DeviceCreators;
using Cyravex.Talnedor.Product.RemoteNetworksConfigurator.Helpers;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Cyravex.Talnedor.Product.RemoteNetworksConfigurator.Core
{
    public class ResultCalculator : ResultCalculatorBase
    {
        /// <summary>
        /// GetDeviceCreator reads its options from this model, so each calculator works on one
        /// fixed option graph.
        /// </summary>
        public ResultCalculator(ServiceWrapperBase serviceWrapper, IGraph model) : base(serviceWrapper)
        {
            CurrentModel = model;
        }

        protected override void CreateAllDevices(BackgroundWorker worker)
        {
            ErrorMessages.Clear();
            string projectName = ServiceWrapper.GetProgramText("RemoteNetworksConfigurator.ProjectNameId");
            ResultSolutionGraph = SolutionFactory.CreateGraphWithSolutionAndProject("tempSolution", projectName);
            // First throws when the new solution has no project. On the background path that
            // exception is caught in OnDoWork and becomes CalculationError.
            MainProject = ProjectHelper.GetProjects(ResultSolutionGraph, ResultSolutionGraph.GetSolution()).First();
            // If cancellation was requested, device creation is skipped. OnDoWork then sees the
            // same flag and marks the work as cancelled.
            if (worker.CancellationPending)
                return;

            // A null creator means no devices are added; GetDeviceCreator has already recorded the
            // reason.
            GetDeviceCreator()?.Create(worker);
        }

        public ConfiguratorResultBase CreateAllDevices()
        {
            ErrorMessages.Clear();
            string projectName = ServiceWrapper.GetProgramText("RemoteNetworksConfigurator.ProjectNameId");
            ResultSolutionGraph = SolutionFactory.CreateGraphWithSolutionAndProject("tempSolution", projectName);
            MainProject = ProjectHelper.GetProjects(ResultSolutionGraph, ResultSolutionGraph.GetSolution()).First();

            // Called before the worker exists, so any error key it adds is already in
            // ErrorMessages when the result is built.
            RemoteNetworksDeviceCreator deviceCreator = GetDeviceCreator();

            BackgroundWorker worker = new BackgroundWorker();
            worker.RunWorkerAsync();

            deviceCreator?.Create(worker);
            PreviewDevices = CreatePreviewDevices();
            // Unlike OnDoWork, this path does not switch to a failed result when ErrorMessages
            // holds keys; the result is marked successful and carries those keys.
            return CreateSuccessfulResult();
        }
        
        /// <summary>
        /// Checks run in order: a missing RemoteNetworks value gives NoDevices; otherwise an unset
        /// or false VPN-exceeded flag gives a creator, and a true flag gives VpnExceeded.
        /// </summary>
        private RemoteNetworksDeviceCreator GetDeviceCreator()
        {
            if (!StructureHelper.GetRemoteNetworksOption(CurrentModel).HasValue)
            {
                ErrorMessages.Add("RemoteNetworksConfigurator.NoDevices");

                return null; //no way to create devices, because no remote networks option was selected
            }

            UserSelectionConfiguratorOptionalBool vpnExceeded =
                StructureHelper.GetVpnExceededOption(CurrentModel);
            // Example: RemoteNetworks set and VPN flag unset → creator; VPN flag true → error key
            // added and null returned.
            if (!vpnExceeded.HasValue || !vpnExceeded.Value)
                return new RemoteNetworksDeviceCreator(this);

            ErrorMessages.Add("RemoteNetworksConfigurator.NetworksPage.VpnExceeded");

            return null;
        }

        /// <summary>
        /// The returned result copies the error keys with ToList and has no graph, no subgraph
        /// roots and no preview devices.
        /// </summary>
        protected override ConfiguratorResultBase CreateFailedResult(IEnumerable<string> errorMessages)
        {
            return new ConfiguratorResultBase
            {
                SubGraphRoots = Enumerable.Empty<Identifiable>(),
                Successful = false,
                ErrorMessages = errorMessages.ToList(),
                ResultGraph = null,
                PreviewDevices = Enumerable.Empty<PreviewDevice>()
            };
        }

        protected override ConfiguratorResultBase CreateSuccessfulResult()
        {
            return new ConfiguratorResultBase
            {
                SubGraphRoots = GetSubGraphRoots(),
                ResultGraph = ResultSolutionGraph,
                Successful = true,
                PreviewDevices = PreviewDevices.ToList(),
                ErrorMessages = ErrorMessages
            };
        }

        protected override void OnDoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = (BackgroundWorker)sender;
            // Detaches itself first, so the handler runs once for each time it is subscribed even
            // if the worker is started again.
            worker.DoWork -= OnDoWork;
            try
            {
                CreateAllDevices(worker);

                if (worker.CancellationPending)
                {
                    e.Cancel = true;

                    return;
                }

                PreviewDevices = CreatePreviewDevices();

                // The cast to object gives the conditional a common type. Any recorded error key
                // makes the result failed, even though devices may have been created.
                e.Result = ErrorMessages.Any()
                               ? CreateFailedResult(ErrorMessages)
                               : (object)CreateSuccessfulResult();
            }
            catch (Exception ex)
            {
                // Every exception is logged and reported as a single CalculationError key added
                // after any keys already recorded.
                GLog.Error(this, ex);

                ErrorMessages.Add("RemoteNetworksConfigurator.CalculationError");

                e.Result = CreateFailedResult(ErrorMessages);
            }
        }

        protected override void OnRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            ConfiguratorResultBase resultValue;
            // A cancelled run gets its own failed result because OnDoWork sets no Result when it
            // cancels.
            if (!e.Cancelled)
            {
                resultValue = e.Result as ConfiguratorResultBase;
            }
            else
            {
                resultValue = CreateFailedResult(new[] { "RemoteNetworksConfigurator.CalculationError" });
            }
            Completed?.Invoke(this, new ResultCalculatedEventArgsBase(resultValue));
        }

        public override event EventHandler<ResultCalculatedEventArgsBase> Completed;
    }
}
