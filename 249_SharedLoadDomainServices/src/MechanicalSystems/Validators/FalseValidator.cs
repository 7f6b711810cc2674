/*
 * Accepts nothing: each call returns Unknown and sets parameters to null, so callers must handle a
 * null list before reading it.
 */
using System.Collections.Generic;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using Shared.Load.DomainServices.Interfaces;

namespace Shared.Load.DomainServices.MechanicalSystems.Validators
{
    public sealed class FalseValidator : IMechanicalSystemValidator
    {
        public ValidationResult TryValidate(IList<ParameterDefinition> parameterDefinitions,
            out IList<ParameterValue> parameters)
        {
            parameters = null;

            return ValidationResult.Unknown;
        }
    }
}
