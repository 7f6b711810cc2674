/*
 * Validates conveyor parameters in two stages: ValidateFields checks each value against its
 * definition's range, then, if all pass, DefaultValidator repeats that check and adds the
 * required-value check.
 */
using System.Collections.Generic;
using System.Linq;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Load.DomainServices.Interfaces;

namespace Shared.Load.DomainServices.MechanicalSystems.Validators
{
    public sealed class CommonConveyorValidator : IMechanicalSystemValidator
    {
        private readonly IReadOnlyList<ParameterValue> _mechanicalSystemParameters;

        public CommonConveyorValidator(IReadOnlyList<ParameterValue> mechanicalSystemParameters)
        {
            _mechanicalSystemParameters = mechanicalSystemParameters;
        }

        public ValidationResult TryValidate(IList<ParameterDefinition> parameterDefinitions, out IList<ParameterValue> parameters)
        {
            // The list returned through parameters comes from this first pass; the second pass
            // discards its own copy.
            parameters = DefaultValidator.ValidateFields(parameterDefinitions, _mechanicalSystemParameters);

            // An empty parameter list is an Error here, whereas DefaultValidator alone would
            // return Ok for it.
            if (_mechanicalSystemParameters.Count == 0 || parameters.Any(x => !x.IsValid))
            {
                return ValidationResult.Error;
            }

            var defaultValidator = new DefaultValidator(_mechanicalSystemParameters);
            var result = defaultValidator.TryValidate(parameterDefinitions, out _);

            return result;
        }
    }
}
