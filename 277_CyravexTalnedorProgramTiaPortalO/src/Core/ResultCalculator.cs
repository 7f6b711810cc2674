/*
 * Calculates an import result from the service wrapper's local solution graph. OnDoWork backs up
 * the graph, replaces invalid MLFBs, adds accessories, and then builds a failed or successful
 * ImportConfiguratorResult depending on whether ErrorMessages holds anything. It can run as a
 * BackgroundWorker's DoWork handler, with OnRunWorkerCompleted raising Completed, or synchronously
 * through StartExternal, which calls OnDoWork directly. Each result reads the import mode again
 * from the model's conflict-repair option. The graphs on the shared ServiceWrapper are changed in
 * place.
 */
using Cyravex.Business.SelectionTool.Extensions;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Logging;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.ValueObjects;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Cyravex.Collections;

namespace Cyravex.Talnedor.Program.TiaPortalOpenness.Core
{
    public class ResultCalculator : ResultCalculatorBase
    {
        private readonly IUserSelectionConfiguratorCore _core;
        private readonly ServiceWrapper _serviceWrapper;

        /// <summary>
        /// Raised from OnRunWorkerCompleted with the calculated result, or with a failed result
        /// when the work was cancelled.
        /// </summary>
        public override event EventHandler<ResultCalculatedEventArgsBase> Completed;

        public ResultCalculator(ServiceWrapper serviceWrapper, IUserSelectionConfiguratorCore core) : base(serviceWrapper)
        {
            _serviceWrapper = serviceWrapper;
            _core = core;
        }

        private void AddAccessories()
        {
            var accessoryCreator = new AccessoryCreator(_serviceWrapper);
            accessoryCreator.AddAccessoriesToLocalSolutionGraph();
        }
        
        /// <summary>
        /// Keeps a clone of the local graph in the service wrapper. OnDoWork calls this before
        /// replacing MLFBs and adding accessories, so the clone holds the graph as it was before
        /// those changes.
        /// </summary>
        private void BackUpGraph()
        {
            _serviceWrapper.BackUpGraph = _serviceWrapper.LocalSolutionGraph.CloneGraph();
        }

        protected override void CreateAllDevices(BackgroundWorker worker)
        {
        }

        protected override ConfiguratorResultBase CreateFailedResult(IEnumerable<string> errorMessages)
        {
            return GetCalculatedFailedResult(errorMessages);
        }

        protected override ConfiguratorResultBase CreateSuccessfulResult()
        {
            return GetCalculatedSuccessResult();
        }

        private ConfiguratorResultBase GetCalculatedFailedResult(IEnumerable<string> errorMessages)
        {
            // The mode comes from the model's conflict-repair option, and an unrecognised option
            // value makes the constructor throw. The failed result has no graph and empty subgraph
            // and preview sequences.
            return new ImportConfiguratorResult(StructureHelper.GetConflictRepairOption(_core.Model).Value)
            {
                SubGraphRoots = Enumerable.Empty<Identifiable>(),
                Successful = false,
                ErrorMessages = errorMessages.ToList(),
                ResultGraph = null,
                PreviewDevices = Enumerable.Empty<PreviewDevice>()
            };
        }
        
        private ImportConfiguratorResult GetCalculatedSuccessResult()
        {
            var result = new ImportConfiguratorResult(StructureHelper.GetConflictRepairOption(_core.Model).Value)
            {
                ResultGraph = _serviceWrapper.LocalSolutionGraph
            };
            var devices = _serviceWrapper.LocalSolutionGraph.GetIdentifiables<Device>();
            result.PreviewDevices = GetPreviewDevices(devices);
            result.Successful = true;
            return result;
        }
        
        private IEnumerable<PreviewDevice> GetPreviewDevices(IEnumerable<Device> devices)
        {
            List<PreviewDevice> previewDevices = new List<PreviewDevice>();
            // Under the do-not-import option, devices that conflict with the service wrapper's
            // SolutionGraph are left out of the preview.
            var doNotImportConflicts = StructureHelper.GetConflictRepairOption(_core.Model).Value == "TiaPortal.ImportConfigurator.ConflictPage.NoImport";
            devices.ForEach(device =>
            {
                if (doNotImportConflicts && ConflictHelper.HasConflicts(device, 
                    _serviceWrapper.SolutionGraph))
                {
                    return;
                }
                // Articles are grouped by MLFB and counted. For example, articles with MLFBs A, A
                // and B give a preview entry for A with count 2 and one for B with count 1.
                var articles = _serviceWrapper.LocalSolutionGraph.GetArticles(device).GroupBy(article => article.Mlfb)
                    .Select(article => 
                        new PreviewArticle(article.Key, article.Count()));
                previewDevices.Add(new PreviewDevice(device.DeviceTypeId, device.Name, articles));
            });
            return previewDevices;
        }

        protected override void OnDoWork(object sender, DoWorkEventArgs e)
        {
            var worker = (BackgroundWorker)sender;
            // Detaching first means a later run of the same worker does not call this handler
            // again.
            worker.DoWork -= OnDoWork;

            try
            {
                // The argument may be null; ReplaceInvalidMlfbs then falls back to the
                // parameterless replacement.
                var invalidMlfbsWithSubstitutes = (IDictionary<string, string>)e.Argument;
                CreateAllDevices(worker);

                // Cancellation is checked only here, after device creation; once past this point
                // the run completes.
                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }
                BackUpGraph();
                ReplaceInvalidMlfbs(invalidMlfbsWithSubstitutes);
                AddAccessories();
                // Any message already in ErrorMessages, including one from earlier steps, turns
                // the outcome into a failed result.
                e.Result = ErrorMessages.Any() ? CreateFailedResult(ErrorMessages) : CreateSuccessfulResult();

            }
            catch (System.Exception exception)
            {
                // The calculation-error key is added and a failed result is placed in e.Result, so
                // the caught exception itself is not rethrown.
                GLog.Error(this, exception);
                ErrorMessages.Add("TiaPortal.ImportConfigurator.ErrorMessage.CalculationError");
                e.Result = CreateFailedResult(ErrorMessages);
            }
        }

        private BackgroundWorker _worker;
        /// <summary>
        /// Runs the same work synchronously on the calling thread. A busy earlier worker is asked
        /// to cancel first. The new worker only serves as sender, so the cancellation check in
        /// OnDoWork finds nothing pending. When the work throws or yields a result of another type,
        /// this logs, adds the calculation-error key and returns null.
        /// </summary>
        public ImportConfiguratorResult StartExternal(IDictionary<string, string> invalidMlfbsWithSubstitutes)
        {
            if (_worker != null && _worker.IsBusy)
                _worker.CancelAsync();
            _worker = new BackgroundWorker();
            DoWorkEventArgs e = new DoWorkEventArgs(invalidMlfbsWithSubstitutes);
            try
            {
                OnDoWork(_worker, e);
                var result = e.Result;
                if (result is ImportConfiguratorResult configurationResult)
                    return configurationResult;
                throw new System.Exception($"No result or invalid type of calculation (TYPE:{result?.GetType()})");
            }
            catch (System.Exception exception)
            {
                GLog.Error(this, exception);
                ErrorMessages.Add("TiaPortal.ImportConfigurator.ErrorMessage.CalculationError");
                return null;
            }
            finally
            {
                // Disposes the worker created in this call; _worker still refers to that disposed
                // instance afterwards.
                _worker?.Dispose();
            }
        }

        protected override void OnRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            ImportConfiguratorResult result;
            if (!e.Cancelled)
            {
                result = e.Result as ImportConfiguratorResult;
            }
            else
            {
                // GetCalculatedFailedResult returns an ImportConfiguratorResult, so this cast
                // yields a failed result carrying the messages gathered so far.
                result = CreateFailedResult(ErrorMessages) as ImportConfiguratorResult;
            }
            Completed?.Invoke(this, new ResultCalculatedEventArgsBase(result));
        }

        private void ReplaceInvalidMlfbs(IDictionary<string,string> invalidMlfbsWithSubstitutes)
        {
            // A non-empty map supplies explicit substitutes. A null or empty map uses the service
            // wrapper's own replacement.
            if (invalidMlfbsWithSubstitutes != null && invalidMlfbsWithSubstitutes.Any())
            {
                _serviceWrapper.ReplaceInvalidMlfbs(invalidMlfbsWithSubstitutes);
            }
            else
            {
                _serviceWrapper.ReplaceInvalidMlfbs();
            }
        }
    }
}
