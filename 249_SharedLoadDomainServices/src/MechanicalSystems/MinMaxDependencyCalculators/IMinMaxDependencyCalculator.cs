/*
 * Contract that turns a list of parameter values into a list of parameter definitions.
 */
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using System.Collections.Generic;

namespace Shared.Load.DomainServices.MechanicalSystems.MinMaxDependencyCalculators;

public interface IMinMaxDependencyCalculator
{
    IList<ParameterDefinition> Calculate(IList<ParameterValue> parameterValues);
}
