/*
 * Builds a telecontrol configuration result. It creates a temporary solution graph holding one
 * project, picks a device creator from the controller chosen in the current model, and lets that
 * creator add the obligatory devices with articles and then the network components. Preview
 * devices are then built and everything is wrapped into a success or failure result. It runs
 * either through a BackgroundWorker (OnDoWork, then OnRunWorkerCompleted raising Completed) or
 * synchronously through the public CreateAllDevices. Both paths share the instance's
 * ErrorMessages, ResultSolutionGraph, MainProject and PreviewDevices, and any recorded error
 * message makes the result a failure.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Graph;
using Cyravex.Logging;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.ValueObjects;
using Cyravex.Talnedor.Product.TelecontrolConfigurator.Core.DeviceCreators;
using Cyravex.Talnedor.Product.TelecontrolConfigurator.Helpers;

namespace Cyravex.Talnedor.Product.TelecontrolConfigurator.Core
{
    public class ResultCalculator : ResultCalculatorBase
    {
        /// <summary>
        /// The model is kept in CurrentModel, where GetDeviceCreator reads the selected controller.
        /// </summary>
        public ResultCalculator(ServiceWrapperBase serviceWrapper, IGraph model)
          : base(serviceWrapper)
        {
            this.CurrentModel = model;
        }

        /// <inheritdoc />
        protected override void CreateAllDevices(BackgroundWorker worker)
        {
            // ErrorMessages decides success at the end, so leftovers from an earlier run would
            // fail this one.
            this.ErrorMessages.Clear();
            string projectNameIdentifier = this.ServiceWrapper.GetProgramText("TelecontrolConfigurator.RootProjectNameId");
            this.ResultSolutionGraph = SolutionFactory.CreateGraphWithSolutionAndProject("tempSolution", projectNameIdentifier);
            // MainProject is the first project of the freshly created solution; First throws if
            // that solution has no project.
            this.MainProject = ProjectHelper.GetProjects(this.ResultSolutionGraph, this.ResultSolutionGraph.GetSolution()).First<Project>();
            // Cancellation is checked between steps; OnDoWork reads the same flag afterwards and
            // marks the run cancelled.
            if (worker.CancellationPending)
                return;
            DeviceCreator deviceCreator = this.GetDeviceCreator();
            // A null creator means no controller was selected; the error is already recorded, so
            // OnDoWork will produce a failed result.
            if (deviceCreator == null)
                return;
            if (worker.CancellationPending)
                return;
            deviceCreator.CreateObligatoryDevicesWithArticles(worker);
            if (worker.CancellationPending)
                return;
            deviceCreator.CreateNetworkComponents(worker);
        }

        public ConfiguratorResultBase CreateAllDevices()
        {
            this.ErrorMessages.Clear();
            string projectNameIdentifier = this.ServiceWrapper.GetProgramText("TelecontrolConfigurator.RootProjectNameId");
            this.ResultSolutionGraph = SolutionFactory.CreateGraphWithSolutionAndProject("tempSolution", projectNameIdentifier);
            this.MainProject = ProjectHelper.GetProjects(this.ResultSolutionGraph, this.ResultSolutionGraph.GetSolution()).First<Project>();
            DeviceCreator deviceCreator = this.GetDeviceCreator();
            if (deviceCreator == null)
                return this.CreateFailedResult((IEnumerable<string>)this.ErrorMessages);
            // This worker only supplies the creator methods with a worker object; no DoWork
            // handler is attached here, and cancellation is never requested on it, so both steps
            // run fully.
            BackgroundWorker worker = new BackgroundWorker();
            worker.RunWorkerAsync();
            deviceCreator.CreateObligatoryDevicesWithArticles(worker);
            deviceCreator.CreateNetworkComponents(worker);
            // Preview devices must exist before a successful result is built, because
            // CreateSuccessfulResult copies them.
            this.PreviewDevices = this.CreatePreviewDevices();
            return !this.ErrorMessages.Any<string>() ? this.CreateSuccessfulResult() : this.CreateFailedResult((IEnumerable<string>)this.ErrorMessages);
        }

        /// <inheritdoc />
        protected override ConfiguratorResultBase CreateFailedResult(IEnumerable<string> errorMessages)
        {
            // The messages are copied with ToList, so clearing ErrorMessages in a later run leaves
            // this result unchanged; a failed result carries no graph.
            return new TelecontrolConfiguratorResult()
            {
                SubGraphRoots = Enumerable.Empty<Identifiable>(),
                Successful = false,
                ErrorMessages = (IEnumerable<string>)errorMessages.ToList<string>(),
                ResultGraph = (ISolutionGraph)null,
                PreviewDevices = Enumerable.Empty<PreviewDevice>()
            };
        }

        /// <inheritdoc />
        protected override ConfiguratorResultBase CreateSuccessfulResult()
        {
            // Previews and warnings are snapshotted into lists, which detaches them from the
            // calculator's later state.
            return new TelecontrolConfiguratorResult()
            {
                SubGraphRoots = this.GetSubGraphRoots(),
                ResultGraph = this.ResultSolutionGraph,
                Successful = true,
                PreviewDevices = (IEnumerable<PreviewDevice>)this.PreviewDevices.ToList<PreviewDevice>(),
                ErrorMessages = Enumerable.Empty<string>(),
                WarningMessages = (IEnumerable<string>)this.WarningMessages.ToList<string>()
            };
        }

        private DeviceCreator GetDeviceCreator()
        {
            // Reads the "Controller" value of the "System" option; a null or empty value adds the
            // no-controller error key and yields null.
            string str = TelecontrolConfiguratorStructureHelper.TryGetValueFromOption(this.CurrentModel, "System", "Controller");
            if (string.IsNullOrEmpty(str))
            {
                this.ErrorMessages.Add("TelecontrolConfigurator.ErrorMessage.NoControllerAvailable");
                return (DeviceCreator)null;
            }
            return DeviceCreator.Create(str, this);
        }

        /// <inheritdoc />
        protected override void OnDoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = (BackgroundWorker)sender;
            // The handler detaches itself so a reused worker does not run this calculation again.
            worker.DoWork -= new DoWorkEventHandler(this.OnDoWork);
            try
            {
                this.CreateAllDevices(worker);
                // Setting e.Cancel makes OnRunWorkerCompleted see Cancelled and report a failure
                // instead of reading Result.
                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                }
                else
                {
                    this.PreviewDevices = this.CreatePreviewDevices();
                    e.Result = !this.ErrorMessages.Any<string>() ? (object)this.CreateSuccessfulResult() : (object)this.CreateFailedResult((IEnumerable<string>)this.ErrorMessages);
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged and turned into a failed result with the calculation
                // error key, so the worker completes normally.
                GLog.Error((object)this, ex);
                this.ErrorMessages.Add("TelecontrolConfigurator.ErrorMessage.CalculationError");
                e.Result = (object)this.CreateFailedResult((IEnumerable<string>)this.ErrorMessages);
            }
        }

        /// <inheritdoc />
        protected override void OnRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            ConfiguratorResultBase result;
            // A cancelled run becomes a failed result; otherwise the as-cast yields null if Result
            // is not a TelecontrolConfiguratorResult.
            if (!e.Cancelled)
            {
                result = e.Result as TelecontrolConfiguratorResult;
            }
            else
            {
                result = this.CreateFailedResult((IEnumerable<string>)new string[1]
                {
          "TelecontrolConfigurator.ErrorMessage.CalculationError"
                });
            }
            // Copying the delegate first guards against a handler being removed between the null
            // check and the call.
            EventHandler<ResultCalculatedEventArgsBase> completed = this.Completed;
            if (completed == null)
                return;
            completed((object)this, new ResultCalculatedEventArgsBase(result));
        }

        /// <inheritdoc />
        public override event EventHandler<ResultCalculatedEventArgsBase> Completed;
    }
}
