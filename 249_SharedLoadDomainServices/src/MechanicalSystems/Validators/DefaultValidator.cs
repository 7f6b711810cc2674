/*
 * Checks entered mechanical-system parameter values against their definitions. ValidateFields
 * builds a fresh copy of each parameter that has a matching definition, marked valid or invalid by
 * presence and range. TryValidate returns Error when any copy is invalid, then scans the required
 * definitions and returns Unknown when a listed parameter has no value. Other validators also call
 * the static ValidateFields directly.
 */
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using Shared.Load.DomainServices.Interfaces;
using Siemens.Sizer.Significance.Compare;

namespace Shared.Load.DomainServices.MechanicalSystems.Validators
{
    public sealed class DefaultValidator : IMechanicalSystemValidator
    {
        private readonly IReadOnlyList<ParameterValue> _mechanicalSystemParameters;

        public DefaultValidator(IReadOnlyList<ParameterValue> mechanicalSystemParameters)
        {
            _mechanicalSystemParameters = mechanicalSystemParameters;
        }

        public ValidationResult TryValidate(IList<ParameterDefinition> parameterDefinitions, out IList<ParameterValue> parameters)
        {
            parameters = ValidateFields(parameterDefinitions, _mechanicalSystemParameters);

            // Any invalid copy takes precedence over the required-value scan below.
            if (parameters.Any(x => !x.IsValid))
            {
                return ValidationResult.Error;
            }

            // Null definitions yield Ok, because ValidateFields returned an empty list and there
            // is nothing to require.
            var requiredDefinitions = parameterDefinitions?.Where(x => !x.IsOptional);
            if (requiredDefinitions == null)
            {
                return ValidationResult.Ok;
            }

            foreach (var parameterDefinition in requiredDefinitions)
            {
                var parameterValue = _mechanicalSystemParameters
                    .FirstOrDefault(x => x.Name.Equals(parameterDefinition.Name));

                // A required parameter missing from the list entirely is skipped rather than
                // reported.
                if (parameterValue == null)
                    continue;

                if (parameterValue.Value == null)
                    return ValidationResult.Unknown;
            }

            return ValidationResult.Ok;
        }

        public static List<ParameterValue> ValidateFields(IList<ParameterDefinition> parameterDefinitions, IReadOnlyList<ParameterValue> mechanicalSystemParameters)
        {
            // Output order follows the parameter list; parameters without a definition of the same
            // name are left out.
            var localParameters = new List<ParameterValue>();

            if (parameterDefinitions == null)
            {
                return localParameters;
            }

            foreach (var parameter in mechanicalSystemParameters)
            {
                var parameterDefinition = parameterDefinitions.FirstOrDefault(x =>
                        x.Name.Equals(parameter.Name));

                if (parameterDefinition == null)
                    continue;

                var optional = parameterDefinition.IsOptional;
                var paramValue = parameter?.Value;
                var noValueFound = paramValue == null;
                // Missing bounds default to 0.0, so a definition without MinValue and MaxValue
                // accepts only 0; for example, a value of 5 fails unless the parameter is
                // read-only.
                var minValue = parameterDefinition.MinValue ?? 0.0;
                var maxValue = parameterDefinition.MaxValue ?? 0.0;

                // A dependency names another parameter whose current value becomes the bound; if
                // that parameter is absent or has no value, the bound falls back to 0.0.
                if (!string.IsNullOrEmpty(parameterDefinition.MinMaxDependencyValue?.MinValue))
                {
                    minValue = mechanicalSystemParameters
                        .FirstOrDefault(x => x.Name.Equals(parameterDefinition.MinMaxDependencyValue.MinValue))
                        ?.Value ?? 0.0;
                }

                if (!string.IsNullOrEmpty(parameterDefinition.MinMaxDependencyValue?.MaxValue))
                {
                    maxValue = mechanicalSystemParameters
                        .FirstOrDefault(x => x.Name.Equals(parameterDefinition.MinMaxDependencyValue.MaxValue))
                        ?.Value ?? 0.0;
                }

                double value = parameter?.Value ?? 0.0;

                // Both bounds are inclusive, and comparison goes through the imported comparison
                // helpers rather than plain operators.
                var inRange = !noValueFound && (Double.IsGreaterOrEqual(value, minValue) && Double.IsLowerOrEqual(value, maxValue));
                bool finalValid = true;

                // Validity is set on this new copy, so the objects in the input list keep their
                // own flags.
                var param_valid = new ParameterValue()
                {
                    Value = parameter.Value,
                    IsReadOnly = parameter.IsReadOnly,
                    Name = parameter.Name,
                    SigDigit = parameter.SigDigit,
                };

                // A missing value is valid only for an optional parameter; a read-only value out
                // of range still counts as valid.
                if (noValueFound)
                {
                    finalValid = optional;
                }
                else if (!inRange && !parameter.IsReadOnly)
                {
                    finalValid = false;
                }

                param_valid.IsValid = finalValid;

                localParameters.Add(param_valid);
            }

            return localParameters;
        }
    }
}
