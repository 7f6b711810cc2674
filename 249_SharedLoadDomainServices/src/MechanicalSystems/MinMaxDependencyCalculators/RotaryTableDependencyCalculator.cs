/*
 * Applies min/max dependencies to a rotary table's parameter definitions and, in addition, derives
 * the lower limit of total inertia from mass and the distance of the centre of mass. Any other
 * mechanical system gets its definitions back unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;

namespace Shared.Load.DomainServices.MechanicalSystems.MinMaxDependencyCalculators
{
    public class RotaryTableDependencyCalculator : IMinMaxDependencyCalculator
    {
        private MechanicalSystemDefinition _mechanicalSystemDefinition;

        public RotaryTableDependencyCalculator(MechanicalSystemDefinition mechanicalSystemDefinition)
        {
            _mechanicalSystemDefinition = mechanicalSystemDefinition;
        }

		public IList<ParameterDefinition> Calculate(IList<ParameterValue> parameterValues)
		{
            // For other systems the definition's own list is returned, not a copy, so changes to
            // it affect the definition.
            if (!_mechanicalSystemDefinition.Name.Equals("RotaryTable"))
            {
                return _mechanicalSystemDefinition.Parameters;
            }

            var result = new List<ParameterDefinition>();
            foreach (var parameterDefinition in _mechanicalSystemDefinition.Parameters)
            {
                // Total inertia skips the name-based dependency lookup and gets its minimum from
                // the computed mass inertia instead.
                if (parameterDefinition.Name == "TotalInertia")
                {
                    result.Add(GetParameterDefinitionForTotalInertia(parameterDefinition, parameterValues));
                }
                else
                {
                    double? min = parameterValues?.FirstOrDefault(a => a.Name == parameterDefinition?.MinMaxDependencyValue?.MinValue)?.Value;
                    double? max = parameterValues?.FirstOrDefault(a => a.Name == parameterDefinition?.MinMaxDependencyValue?.MaxValue)?.Value;

                    if (!min.HasValue && !max.HasValue)
                    {
                        result.Add(parameterDefinition);
                    }
                    else
                    {
                        result.Add(MinMaxHelper.BuildWithNewMinMaxValues(parameterDefinition, min, max));
                    }
                }              
            }
	        return result;
        }

        private ParameterDefinition GetParameterDefinitionForTotalInertia(ParameterDefinition parameterDefinition, IList<ParameterValue> parameterValues)
        {
            // Returns null here rather than the unchanged definition.
            if (parameterDefinition == null || parameterValues == null)
            {
                return null;
            }
            // A missing TotalMass or CenterOfMassPolarDistance counts as 0.
            double totalMass = parameterValues.FirstOrDefault(x => x.Name == "TotalMass")?.Value ?? 0;
            double distanceOfCenterOfGravity = parameterValues.FirstOrDefault(x => x.Name == "CenterOfMassPolarDistance")?.Value ?? 0;

            double inertiaOfMass = 0;
            // Inertia is mass times distance squared: mass 2 and distance 0.5 give 2 * 0.5 * 0.5 =
            // 0.5. If either is zero or negative the result stays 0.
            if (totalMass > 0 && distanceOfCenterOfGravity > 0)
            {
                inertiaOfMass = totalMass * distanceOfCenterOfGravity * distanceOfCenterOfGravity;
            }

            // Since 0 is not null, the definition's own minimum is replaced even when nothing was
            // computed; the maximum is kept.
            return MinMaxHelper.BuildWithNewMinMaxValues(parameterDefinition, inertiaOfMass, null);
        }
    }
}
