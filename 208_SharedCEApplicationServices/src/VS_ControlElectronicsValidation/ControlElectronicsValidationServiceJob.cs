/*
 * Checks how many control units, module types, combination products and high-performance axes are
 * assigned to a CPU against that CPU's limits from the converter database. Execute checks for
 * cancellation and then returns the shared Empty result for null input. Otherwise it fetches the
 * CPU data by order number and CNC software, and it takes one of two branches depending on whether
 * that lookup finds anything. Both branches return a result holding each verdict, and in the found
 * branch also the limits that were applied. The base ServiceJobExBase gets the logging
 * infrastructure, and the adapter is kept for Execute.
 */
namespace Shared.CE.ApplicationServices.VS_ControlElectronicsValidation
{
    using System.Threading;

    using Shared.Common.ApplicationServices.Commons;
    using Shared.Common.ApplicationServices.Commons.Progress;
    using Shared.Common.DomainModel.Commons.Enums;
    using Shared.CE.DomainServices;
    using Shared.CE.DomainServices.Interfaces.Database;

    /// <summary>
    /// <see cref="ControlElectronicsValidationServiceJob"/>
    /// Provides service method to execute
    /// </summary>
    public class ControlElectronicsValidationServiceJob : Common.ApplicationServices.Commons.ServiceBaseEx.ServiceJobExBase<ControlElectronicsValidationInput, ControlElectronicsValidationResult>
    {
        #region private members

        /// <summary>
        /// <see cref="_dbAdapterForControlElectronics"/>
        /// Adapter for fetching data from converter database
        /// </summary>
        private readonly IDBAdapterForControlElectronics _dbAdapterForControlElectronics;

        #endregion

        /// <summary>
        /// <see cref="ControlElectronicsValidationServiceJob"/> constructor
        /// </summary>
        /// <param name="serviceInfrastructure"> Provides services for logging, <see cref="IServiceInfrastructure"/> </param>
        /// <param name="dbAdapterForControlElectronics"> Adapter for fetching data from converter database, <see cref="IDBAdapterForControlElectronics"/> </param>
        public ControlElectronicsValidationServiceJob(IServiceInfrastructure serviceInfrastructure, IDBAdapterForControlElectronics dbAdapterForControlElectronics)
            : base(serviceInfrastructure)
        {
            // The adapter is the only data source Execute uses, and it is called once per non-null
            // request.
            this._dbAdapterForControlElectronics = dbAdapterForControlElectronics;
        }

       /// <summary>
       /// <see cref="ControlElectronicsValidationServiceJob.Execute(ControlElectronicsValidationInput, CancelableProgress{int}, CancellationToken)"/>
       /// Service method, which can be cancelled and provides progress
       /// </summary>
       /// <param name="input">input from user interface service caller, which is shown on interface after validation is executed</param>
       /// <param name="progress"> Progress object used to trigger job percentage update, <see cref="CancelableProgress{T}" /></param>
       /// <param name="cancelToken">Cancellation token used to end job</param>
       /// <returns>Returns the <see cref="ControlElectronicsValidationResult"/></returns>
        public override ControlElectronicsValidationResult Execute(ControlElectronicsValidationInput input, CancelableProgress<int> progress, CancellationToken cancelToken)
        {
            // This check comes before any work, so a job that is already cancelled throws instead
            // of returning a result.
            cancelToken.ThrowIfCancellationRequested();

            // A null input returns the shared Empty result without querying the database.
            if (input == null)
            {
                return ControlElectronicsValidationResult.Empty;
            }

            // The lookup is keyed by both CPU order number and CNC software; a null return means
            // no matching CPU record exists.
            var cpuData = this._dbAdapterForControlElectronics.GetCentralProcessingUnitData(input.CpuOrderNumber, input.CncSoftware);

            // The case not found is handled separately in order to avoid dereferencing a null object multiple times
            if (cpuData == null)
            {
                // With no CPU record, the Nx-module checks still run, using zero as the limit, so
                // the assigned control units are judged against an allowance of none.
                var validationResultMaxAssignedCuNotFound = ValidateControlElectronicsAssignment.ValidateMaxNxModulesAssignment(input.ControlUnits, 0);
                var validationResultMaxAssignedCu10NotFound = ValidateControlElectronicsAssignment.ValidateMaxNx10ModulesAssignment(input.ControlUnits, 0);
                var validationResultMaxAssignedCu15NotFound = ValidateControlElectronicsAssignment.ValidateMaxNx15ModulesAssignment(input.ControlUnits, 0);
                // The combination-product check likewise uses a limit of zero, applied to the
                // assigned combination count.
                var validationResultMaxCombiAssignmentNotFound = ValidateControlElectronicsAssignment.ValidateMaxCombiAssignment(input.AssignedCombiCount, 0);
                // In this branch the CU, CU3x0 and high-performance-axis verdicts are set to
                // Unknown instead of computed, and the reported maximum counts that are set are
                // zero.
                return new ControlElectronicsValidationResult
                {
                    MaxCUsAssignment = ValidationResult.Unknown,
                    MaxCU3x0sAssignment = ValidationResult.Unknown,
                    MaxNxModulesAssignment = validationResultMaxAssignedCuNotFound,
                    MaxNx10ModulesAssignment = validationResultMaxAssignedCu10NotFound,
                    MaxNx15ModulesAssignment = validationResultMaxAssignedCu15NotFound,
                    MaxCombiAssignment = validationResultMaxCombiAssignmentNotFound,
                    MaxHighPerformanceAxis = ValidationResult.Unknown,
                    MaxAssignableCUs = 0,
                    MaxAssignableNx10Modules = 0,
                    MaxAssignableNx15Modules = 0,
                    MaxCombiProducts = 0,
                    MaxAssignableHighPerformanceAxis = 0
                };
            }
           
            // A second cancellation check follows the database call, so a request cancelled during
            // the lookup stops before the seven validations run.
            cancelToken.ThrowIfCancellationRequested();

            // Each check pairs one input value with the matching CPU limit: the control-unit list
            // feeds the five CU and Nx checks, while the combination count and
            // high-performance-axis count feed the last two.
            var validationResultMaxCuAssignment = ValidateControlElectronicsAssignment.ValidateMaxCUsAssignment(input.ControlUnits, cpuData.MaxCU);
            var validationResultMaxCu3x0Assignment = ValidateControlElectronicsAssignment.ValidateMaxCU3x0sAssignment(input.ControlUnits, cpuData.MaxCU3x0);
            var validationResultMaxAssignedCu = ValidateControlElectronicsAssignment.ValidateMaxNxModulesAssignment(input.ControlUnits, cpuData.MaxNxModules);
            var validationResultMaxAssignedCu10 = ValidateControlElectronicsAssignment.ValidateMaxNx10ModulesAssignment(input.ControlUnits, cpuData.MaxNx10);
            var validationResultMaxAssignedCu15 = ValidateControlElectronicsAssignment.ValidateMaxNx15ModulesAssignment(input.ControlUnits, cpuData.MaxNx15);
            var validationResultMaxCombiAssignment = ValidateControlElectronicsAssignment.ValidateMaxCombiAssignment(input.AssignedCombiCount, cpuData.MaxCombiProducts);
            // The high-performance-axis limit comes from HighPerformanceAxisPerCPU, so it is
            // judged against a limit for the single looked-up CPU.
            var validationResultHighPerformanceAxis = ValidateControlElectronicsAssignment.ValidateMaxHighPerformanceAxis(input.HighPerformanceAxisCount, cpuData.HighPerformanceAxisPerCPU);

            // The result holds both the verdicts and the raw limits, so a caller can show the
            // allowed maximum next to each check.
            return new ControlElectronicsValidationResult
            {
                MaxCUsAssignment = validationResultMaxCuAssignment,
                MaxCU3x0sAssignment = validationResultMaxCu3x0Assignment,
                MaxNxModulesAssignment = validationResultMaxAssignedCu,
                MaxNx10ModulesAssignment = validationResultMaxAssignedCu10,
                MaxNx15ModulesAssignment = validationResultMaxAssignedCu15,
                MaxCombiAssignment = validationResultMaxCombiAssignment,
                MaxHighPerformanceAxis = validationResultHighPerformanceAxis,
                MaxAssignableCUs = cpuData.MaxCU,
                MaxAssignableCU3x0s = cpuData.MaxCU3x0,
                MaxAssignableNxModules = cpuData.MaxNxModules,
                MaxAssignableNx10Modules = cpuData.MaxNx10,
                MaxAssignableNx15Modules = cpuData.MaxNx15,
                MaxCombiProducts = cpuData.MaxCombiProducts,
                MaxAssignableHighPerformanceAxis = cpuData.HighPerformanceAxisPerCPU,
            };
        }
    }
}
