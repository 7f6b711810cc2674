/*
 * Runs a mechanical system calculator as a service job and maps its validation result into a
 * CalculateMechanicalSystemResult. A missing input, a missing calculator or a null calculator
 * result all produce two empty collections with both consistency results set to Error.
 * SS_CalculateMechanicalSystem passes the job to ServiceBaseEx at normal priority with a table
 * size of 5.
 */
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Load.DomainModel.MechanicalSystems;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using System.Threading;

namespace Shared.Load.ApplicationServices.MechanicalSystems.SS_CalculateMechanicalSystem;

/// <inheritdoc />
public class CalculateMechanicalSystemServiceJob : ServiceJobExBase<CalculateMechanicalSystemInput, CalculateMechanicalSystemResult>
{
    /// <inheritdoc />
    public CalculateMechanicalSystemServiceJob(IServiceInfrastructure serviceInfrastructure)
        : base(serviceInfrastructure)
    {  
    }

    /// <inheritdoc />
    public override CalculateMechanicalSystemResult Execute(CalculateMechanicalSystemInput input, CancelableProgress<int> progress, CancellationToken cancelToken)
    {
        // Covers both a null input and a null calculator; both consistency results are reported as
        // Error.
        if (input?.MechanicalSystemCalculator == null)
        {
            return new CalculateMechanicalSystemResult([], [], ValidationResult.Error, ValidationResult.Error);
        }
        // Cancellation is checked only before Calculate, not while it runs.
        cancelToken.ThrowIfCancellationRequested();

        MechanicalSystemValidationResult? result = input.MechanicalSystemCalculator.Calculate();
        // A null calculator result is reported the same way as missing input, so callers cannot
        // tell the two apart.
        if (result == null)
        {
            return new CalculateMechanicalSystemResult([], [], ValidationResult.Error, ValidationResult.Error);
        }
        // Parameters, dependent parameters and both consistency results are passed through from
        // the calculator unchanged.
        return new CalculateMechanicalSystemResult(result.Parameters, result.ParametersWithDependencies, result.ParameterConsistencyResult, result.TransmissionConsistencyResult);
    }

}

/// <inheritdoc />
public class SS_CalculateMechanicalSystem : ServiceBaseEx<CalculateMechanicalSystemInput, CalculateMechanicalSystemResult>
{
    /// <summary>
    /// Passed to ServiceBaseEx with TaskPriority.Normal.
    /// </summary>
    const uint MaxRequestTableSize = 5; 

    /// <inheritdoc />
    public SS_CalculateMechanicalSystem(IServiceJobEx<CalculateMechanicalSystemInput, CalculateMechanicalSystemResult> serviceJob, IServiceInfrastructure serviceInfrastructure)
        : base(serviceJob, serviceInfrastructure, Shared.Common.ApplicationServices.Commons.TaskScheduling.TaskPriority.Normal, MaxRequestTableSize)
    {
    }
}
