/*
 * Bundles the outcome of validating a mechanical system: the parameter values, the parameter
 * definitions that have dependencies, and separate consistency verdicts for parameters and for the
 * transmission.
 */
using System.Collections.Generic;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Load.DomainModel.MechanicalSystems;

public sealed class MechanicalSystemValidationResult
{
    /// <summary>
    /// Stores each argument as given, with no null checks, so the two lists are the caller's own
    /// instances.
    /// </summary>
    public MechanicalSystemValidationResult(IList<ParameterValue> parameters, IList<ParameterDefinition> parametersWithDependencies, ValidationResult parameterConsistencyResult, ValidationResult transmissionConsistencyResult)
    {
        Parameters = parameters;
        ParametersWithDependencies = parametersWithDependencies;
        ParameterConsistencyResult = parameterConsistencyResult;
        TransmissionConsistencyResult = transmissionConsistencyResult;
    }

    public IList<ParameterValue> Parameters { get; }
    public IList<ParameterDefinition> ParametersWithDependencies { get; }
    public ValidationResult ParameterConsistencyResult { get; }
    public ValidationResult TransmissionConsistencyResult { get; }
}
