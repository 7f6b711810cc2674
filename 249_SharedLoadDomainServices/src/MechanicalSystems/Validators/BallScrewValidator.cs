/*
 * Validates ball-screw parameters with no rules of its own: each call builds a DefaultValidator
 * over the stored parameter list and hands back its result and its per-parameter list unchanged.
 */
using System.Collections.Generic;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Load.DomainServices.Interfaces;

namespace Shared.Load.DomainServices.MechanicalSystems.Validators
{
    public sealed class BallScrewValidator : IMechanicalSystemValidator
    {
        private readonly IReadOnlyList<ParameterValue> _mechanicalSystemParameters;

        public BallScrewValidator(IReadOnlyList<ParameterValue> mechanicalSystemParameters)
        {
            _mechanicalSystemParameters = mechanicalSystemParameters;
        }


        public ValidationResult TryValidate(IList<ParameterDefinition> parameterDefinitions, out IList<ParameterValue> parameters)
        {
            // A new DefaultValidator per call means no state carries between calls.
            var defaultValidator = new DefaultValidator(_mechanicalSystemParameters);
            var result = defaultValidator.TryValidate(parameterDefinitions, out var p);
            parameters = p;
            return result;
        }
    }
}
