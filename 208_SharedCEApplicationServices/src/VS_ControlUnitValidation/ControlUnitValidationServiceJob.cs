using System.Collections.Generic;
using System.Threading;

using Siemens.Sizer.ConfigurationEngineInterface;
using Shared.CE.DomainModel.Validation;
using Shared.CE.DomainServices.AssignmentValidation;
using Shared.CE.DomainServices.CoupledDrivesValidation;
using Shared.CE.DomainServices.Interfaces;
using Shared.CE.DomainServices.Interfaces.Database;
using Shared.CE.DomainServices.Interfaces.Providers;
using Shared.CE.DomainServices.TerminalModuleValidation;
using Shared.CE.DomainServices.Utilization;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Common.DomainServices.Commons.Pipeline;
using Shared.Converter.DomainModel.FrequencyConverter;

namespace Shared.CE.ApplicationServices.VS_ControlUnitValidation
{
	/// <summary>
	/// The service job.
	/// </summary>
	public sealed class ControlUnitValidationServiceJob : ServiceJobExBase<ControlUnitValidationInput, ControlUnitValidationResult>
	{
		#region Members

		/// <summary>
		/// The configurator used for CU validation.
		/// </summary>
		private readonly IConfigurator _configurator;

		/// <summary>
		/// The data base adapter used for CU validation.
		/// </summary>
		private readonly IDBAdapterForControlElectronics _dbAdapter;

		/// <summary>
		/// The terminal module provider used for terminal module validation.
		/// </summary>
		private readonly ITerminalModuleProvider _terminalModuleProvider;

		/// <summary>
		/// The feature toggle state.
		/// </summary>
		private readonly IFeatureToggleState _featureToggleState;

		#endregion

		#region constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="ControlUnitValidationServiceJob"/> class.
		/// </summary>
		/// <param name="serviceInfrastructure">The service infrastructure</param>
		/// <param name="configurator">The configurator used for validation</param>
		/// <param name="dbAdapterForControlElectronics">The data base adapter used for validation.</param>
		/// <param name="terminalModuleProvider">The terminal module provider used for terminal module validation.</param>
		/// <param name="featureToggleState">The feature toggle state</param>
		public ControlUnitValidationServiceJob(IServiceInfrastructure serviceInfrastructure, IConfigurator configurator, IDBAdapterForControlElectronics dbAdapterForControlElectronics, ITerminalModuleProvider terminalModuleProvider, IFeatureToggleState featureToggleState) : base(serviceInfrastructure)
		{
			_configurator = configurator;
			_dbAdapter = dbAdapterForControlElectronics;
			_terminalModuleProvider = terminalModuleProvider;
			_featureToggleState = featureToggleState;
		}

		#endregion

		#region methods

		/// <summary>
		/// Execute the service job.
		/// </summary>
		/// <param name="inputData">The input data.</param>
		/// <param name="progress">The progress.</param>
		/// <param name="cancelToken">The cancellation token.</param>
		/// <returns>If CU is selected it returns all validation results other it return empty validation results.</returns>
		public override ControlUnitValidationResult Execute(ControlUnitValidationInput? inputData, CancelableProgress<int>? progress, CancellationToken cancelToken)
		{
			// A null input yields an empty result rather than an exception, so callers always get
			// a result object back.
			if (inputData == null)
			{
				return new ControlUnitValidationResult();
			}

			// Cancellation is checked before the database lookups so a cancelled request does no
			// data access at all.
			cancelToken.ThrowIfCancellationRequested();

			// selectedCu is dereferenced below without a null check, so the selected internal id
			// must resolve to a control unit.
			var selectedCu = _dbAdapter.GetControlUnitDataById(inputData.CuValidationData.SelectedCuInternalId);
			// The CPU may be absent; every later use goes through a null-conditional, and the CPU
			// type then falls back to Sinumerik840D.
			var cpu = _dbAdapter.GetCentralProcessingUnitData(inputData.CpuValidationData.CpuOrderNumber, inputData.CpuValidationData.CncSoftware);
			// With no CPU the series id passed here is null, and the dependant data may also come
			// back null.
			var cuCpuDependantData = _dbAdapter.GetControlUnitCpuDependantData(cpu?.SeriesId, inputData.CuValidationData.SelectedCuInternalId);
			// The encoder limit is looked up by the unit's order number with an empty second key.
			var encoderData = _dbAdapter.GetMaxEncoderCount(selectedCu.OrderNumber, string.Empty);
			var terminalModuleSupport = _terminalModuleProvider.GetSupportedTerminalModules(cpu?.SeriesId, inputData.CuValidationData.SelectedCuInternalId);

			// The configuration status stays null for units without a configuration; the
			// utilization calculation and the result both accept that null.
			IConfigurationStatus? cuConfigStatus = null;
			if (selectedCu.HasConfig)
			{
				// The configurator is only queried when the unit has a configuration, and it
				// receives the cancel token so a long status query can be aborted.
				cuConfigStatus = _configurator.GetStatus(inputData.CuValidationData.ConfigurationEngineServiceInput, cancelToken);
			}

			// Axis limits come from the unit's values without performance extension, split per
			// control mode. Missing CPU-dependant data leaves the high-performance limit null and
			// treats combi as unsupported.
			var assignmentValidationData = ValidateAssignment(new AssignmentValidationPipeInput
			{
				AssignedAxes = inputData.CuValidationData.AxisContainers,
				AssignedLineModules = inputData.CuValidationData.LineModuleContainers,
				AllowedServoAxisCount = selectedCu.MaxAxesWithoutPerformanceExtensionServo,
				AllowedVectorAxisCount = selectedCu.MaxAxesWithoutPerformanceExtensionVector,
				AllowedUfAxisCount = selectedCu.MaxAxesWithoutPerformanceExtensionUf,
				EncoderData = encoderData,
				AllowedHighPerformanceAxisCount = cuCpuDependantData?.HighPerformanceAxisPerCU,
				IsCombiSupported = cuCpuDependantData?.SupportsCombi ?? false,
				CombiExpansionPulseFrequencyLimit = cpu?.CombiExpansionPulseFrequencyLimit,
				CpuType = cpu?.CpuType ?? CpuType.Sinumerik840D,
				DriveCliqHubCount = inputData.DriveCliqHubCount,
				ControlUnitInternalId = inputData.CuValidationData.SelectedCuInternalId
			}, inputData.CuValidationData.EncoderProviders.Values);

			// Terminal module checks run against the modules supported for this CPU series and
			// unit, using the same CPU type fallback as the assignment checks.
			var terminalModuleValidationData = ValidateTerminalModules(new TerminalModuleValidationPipeInput
			{
				AxisPropertyContainers = inputData.CuValidationData.AxisContainers,
				TerminalModuleContainers = inputData.CuValidationData.TerminalModuleContainers,
				SupportedTerminalModules = terminalModuleSupport,
				CpuType = cpu?.CpuType ?? CpuType.Sinumerik840D
			});

			// A second cancellation check sits between the validation pipelines and the
			// utilization calculation, so a cancelled request skips the remaining work.
			cancelToken.ThrowIfCancellationRequested();

			var calculatorForUtilization = new UtilizationCalculator(_dbAdapter);
            var utilization = calculatorForUtilization.Calculate(inputData.CuValidationData.UtilizationData, selectedCu, cuConfigStatus);

            // Coupled drive checks only need the CPU type and the assigned axes.
            var coupledDrivesValidationData = ValidateCoupledDrives(new CoupledDrivesValidationPipeInput
            {
                CpuType = cpu?.CpuType ?? CpuType.Sinumerik840D,
                AssignedAxes = inputData.CuValidationData.AxisContainers
            });

            // HasConfig is returned alongside the status so callers can tell a unit without
            // configuration from a missing status.
            return new ControlUnitValidationResult
			{
				AssignmentValidationData = assignmentValidationData,
				TerminalModuleValidationData = terminalModuleValidationData,
				CoupledDrivesValidationData = coupledDrivesValidationData,
				Utilization = utilization,
				HasConfig = selectedCu.HasConfig,
				ConfigurationStatus = cuConfigStatus
			};
		}

		/// <summary>
		/// Performs the assignment validation.
		/// </summary>
		/// <param name="input">Input to assignment validation pipe.</param>
		/// <param name="encoderProviders">All the possible encoder options for an axis.</param>
		/// <returns>Returns all validation results for an axis.</returns>
		private AssignmentValidationData ValidateAssignment(AssignmentValidationPipeInput input, IEnumerable<IEncoderProviderForCu> encoderProviders)
		{
			// Each pipe works on the same input and fills the shared result object, starting from
			// an empty AssignmentValidationData. Converter compatibility is the only step here
			// that needs the database adapter and the feature toggles.
			return new Pipeline<AssignmentValidationPipeInput, AssignmentValidationData>()
				.SetInitialForResult(new AssignmentValidationData())
				.Pipes(new VectorXORServo(),
					new ValidateMixedModeWithXxlow(),
					new ValidateDmmPerformanceCombination(),
					new ValidateSingleAxisWithoutCua(),
					new ValidateScoping(),
					new ValidateCombiExpansionPulseFrequencyLimit(),
					new ValidateLineModuleCount(),
					new ValidateLineModuleDriveCliqCompatibility(),
					new ValidateCombiSupport(),
					new ValidateCombiParticipantCount(),
					new ValidateHighPerformanceAxisCount(),
					new ValidateEncoderCount(encoderProviders),
					new ValidateCombiDQHubCount(),
					new ValidateParallelLineModuleSinumerikSupport(),
					new ValidateConverterCompatibility(_dbAdapter, _featureToggleState))
				.GetResultFor(input);
		}

		/// <summary>
		/// Performs the terminal module validation.
		/// </summary>
		/// <param name="input">Input to terminal module pipe.</param>
		/// <returns>Returns the terminal module validation results.</returns>
		private TerminalModuleValidationData ValidateTerminalModules(TerminalModuleValidationPipeInput input)
		{
			// The 828D combi terminal module check needs the database adapter, while the
			// supported-module check works from the input alone.
			return new Pipeline<TerminalModuleValidationPipeInput, TerminalModuleValidationData>()
				.SetInitialForResult(new TerminalModuleValidationData())
				.Pipes(new ValidateSupportedTerminalModules(),
					new Validate828dCombiTerminalModules(_dbAdapter))
				.GetResultFor(input);
		}

		/// <summary>
		/// Performs the Coupled Drives Validation.
		/// </summary>
		/// <param name="input">Input to coupled drives validation pipe.</param>
		/// <returns>Returns the coupled drives validation results.</returns>
		private static CoupledDrivesValidationData ValidateCoupledDrives(CoupledDrivesValidationPipeInput input)
		{
			// This pipeline needs no injected services, which is why the method can be static.
			return new Pipeline<CoupledDrivesValidationPipeInput, CoupledDrivesValidationData>()
				.SetInitialForResult(new CoupledDrivesValidationData())
				.Pipes(new ValidateCoupledAxisCount(),
					new ValidateGantryAxisType())
				.GetResultFor(input);
		}

		#endregion
	}
}
