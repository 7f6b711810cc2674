/*
 * Runs the ident configurator's device calculation, either synchronously or on a BackgroundWorker,
 * and packages the outcome as a configurator result. Each run clears the errors, creates a fresh
 * temporary solution graph and takes its first project as MainProject. The creator chosen by
 * CurrentModel's identification type option then builds the plant devices into that graph. The
 * worker path builds preview devices and reports success only when no error was recorded.
 * Exceptions and cancellation yield a failed result with a calculation error key, which Completed
 * then delivers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Graph;
using Cyravex.Logging;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.ValueObjects;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;

namespace Cyravex.Talnedor.Product.IdentConfigurator.Core.ResultCalculation
{
	public class ResultCalculator : ResultCalculatorBase
	{
		public ResultCalculator(ServiceWrapperBase serviceWrapper, IGraph model, IGraph rfidModel, IGraph codeReaderModel, IAccessoryTypeService accessoryTypeService,
	    IDeviceFactoryService deviceFactoryService)
			: base(serviceWrapper)
		{
			RfidModel = rfidModel;
			CodeReaderModel = codeReaderModel;
			AccessoryTypeService = accessoryTypeService;
			DeviceFactoryService = deviceFactoryService;
			CurrentModel = model;
		}

		public IAccessoryTypeService AccessoryTypeService { get; set; }

		public IGraph CodeReaderModel { get; set; }

		/// <summary>
		/// Reading this property recomputes PreviewDevices and always returns a successful result,
		/// whatever ErrorMessages holds.
		/// </summary>
		public ConfiguratorResultBase ConfiguratorResultBase
		{
			get
			{
				PreviewDevices = CreatePreviewDevices();
				return CreateSuccessfulResult();
			}
		}

	    public IDeviceFactoryService DeviceFactoryService { get; }
	    public IGraph RfidModel { get; set; }

		/// <summary>
		/// Synchronous variant without cancellation checks; an unset identification type only adds
		/// an error and builds no devices.
		/// </summary>
		public void CreateAllDevices()
		{
			ErrorMessages.Clear();

			var rootProjectName = ServiceWrapper.GetProgramText("IdentPlantConfigurator.RootProjectNameId1");
            ResultSolutionGraph = SolutionFactory.CreateGraphWithSolutionAndProject("tempSolution", rootProjectName);
			MainProject = ProjectHelper.GetProjects(ResultSolutionGraph, (Project)ResultSolutionGraph.GetSolution()).First();

            var plantCreator = GetCreator();
            plantCreator?.CreatePlantDevices();
		}

		protected override void CreateAllDevices(BackgroundWorker worker)
        {
            ErrorMessages.Clear();

		    var rootProjectName = ServiceWrapper.GetProgramText("IdentPlantConfigurator.RootProjectNameId1");
            ResultSolutionGraph = SolutionFactory.CreateGraphWithSolutionAndProject("tempSolution", rootProjectName);
		    MainProject = ProjectHelper.GetProjects(ResultSolutionGraph, (Project)ResultSolutionGraph.GetSolution()).First();

            // Cancellation is checked between steps. Returning early leaves the new graph with no
            // devices, and OnDoWork then marks the run as cancelled.
            if (worker.CancellationPending)
			{
				return;
			}

            var plantCreator = GetCreator();
            if (plantCreator == null)
			{
				return;
			}

			if (worker.CancellationPending)
			{
				return;
			}

            plantCreator.CreatePlantDevices();
		}

		/// <summary>
		/// A failed result carries no graph and empty roots and previews, but keeps a copy of the
		/// given messages.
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
				ErrorMessages = Enumerable.Empty<string>()
			};
		}

		/// <summary>
		/// Returns null and records an error key when the identification type is unset, so callers
		/// must check for null.
		/// </summary>
		private IdentDeviceCreator GetCreator()
		{
			var identTypeOption = IdentPlantStructureHelper.GetIdentificationTypeOption(CurrentModel);

			if (identTypeOption.HasValue)
			{
			    var identificationType = identTypeOption.Value;
			    return IdentDeviceCreator.Create(identificationType, this);
			}
			else
			{
				ErrorMessages.Add("IdentPlantConfigurator.IdentificationTypeError");
			}

            return null;
		}

		protected override void OnDoWork(object sender, DoWorkEventArgs e)
		{
			var worker = (BackgroundWorker)sender;
			// Unsubscribing means a later RunWorkerAsync on the same worker no longer invokes this
			// handler.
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
				// Any recorded error, for example from GetCreator, yields a failed result even
				// though devices and previews were built.
				e.Result = !ErrorMessages.Any() ? CreateSuccessfulResult() : CreateFailedResult(ErrorMessages);
			}
			catch (Exception ex)
			{
				GLog.Error(this, ex);
				// The error key is appended to any errors already recorded, and the failed result
				// includes them all.
				ErrorMessages.Add("IdentPlantConfigurator.CalculationError");
				e.Result = CreateFailedResult(ErrorMessages);
			}
		}

		protected override void OnRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			ConfiguratorResultBase result;

			if (!e.Cancelled)
			{
				// The as cast gives null if Result is not a ConfiguratorResultBase, and that null
				// is passed on to Completed.
				result = e.Result as ConfiguratorResultBase;
			}
			else
			{
				result = CreateFailedResult(new[] { "IdentPlantConfigurator.CalculationError" });
			}

			Completed?.Invoke(this, new ResultCalculatedEventArgsBase(result));
		}

		public override event EventHandler<ResultCalculatedEventArgsBase> Completed;
	}
}
