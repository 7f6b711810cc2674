/*
 * Validates rack-and-pinion parameters, inheriting the definition, parameter list and selector
 * data from RackAndPinionBase. It first range-checks every defined value with ValidateFields,
 * failing on an empty list or any invalid entry. It runs the full DefaultValidator check only when
 * a "DiameterDrive" parameter is present.
 */
using System.Collections.Generic;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using System.Linq;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Load.DomainServices.Interfaces;

namespace Shared.Load.DomainServices.MechanicalSystems.Validators
{
    public sealed class RackAndPinionValidator : RackAndPinionBase, IMechanicalSystemValidator
    {
        public RackAndPinionValidator(MechanicalSystemDefinition mechanicalSystemDefinition, IReadOnlyList<ParameterValue> mechanicalSystemParameters, IReadOnlyDictionary<string, string> selectorData)
            :base(mechanicalSystemDefinition, mechanicalSystemParameters, selectorData)
        {
        }

        public ValidationResult TryValidate(IList<ParameterDefinition> parameterDefinitions, out IList<ParameterValue> parameters)
        {
            // This list, not the one from the later DefaultValidator run, is what the caller
            // receives.
            parameters = DefaultValidator.ValidateFields(parameterDefinitions, _mechanicalSystemParameters);

            if (_mechanicalSystemParameters.Count == 0 || parameters.Any(x => !x.IsValid))
            {
                return ValidationResult.Error;
            }

            var diameterDrive = _mechanicalSystemParameters
                .FirstOrDefault(x => x.Name.Equals("DiameterDrive"));
            if (diameterDrive != null)
            {
                var defaultValidator = new DefaultValidator(_mechanicalSystemParameters);
                var result = defaultValidator.TryValidate(parameterDefinitions, out _);

                return result;
            }

            // Without a "DiameterDrive" entry, required definitions are not checked, and the
            // result is Ok once all present values pass.
            return ValidationResult.Ok;
        }
    }
}
