/*
 * Contract that validates parameter definitions, returning a ValidationResult and handing
 * parameter values back through an out list.
 */
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using System.Collections.Generic;

namespace Shared.Load.DomainServices.MechanicalSystems.Validators
{
    public interface IMechanicalSystemValidator
    {
        ValidationResult TryValidate(IList<ParameterDefinition> parameterDefinitions, out IList<ParameterValue> parameters);
    }
}
