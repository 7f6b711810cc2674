/*
 * Rebuilds a mechanical system's parameter definitions so that a parameter's min or max can follow
 * the current value of another parameter. For each definition it looks up the names held in its
 * dependency, and only definitions with at least one resolved value are copied with new limits.
 */
using System.Collections.Generic;
using System.Linq;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;

namespace Shared.Load.DomainServices.MechanicalSystems.MinMaxDependencyCalculators
{
    public class DefaultMinMaxDependencyCalculator : IMinMaxDependencyCalculator
    {
        private MechanicalSystemDefinition _mechanicalSystemDefinition;

        public DefaultMinMaxDependencyCalculator(MechanicalSystemDefinition mechanicalSystemDefinition)
        {
            _mechanicalSystemDefinition = mechanicalSystemDefinition;
        }

		public IList<ParameterDefinition> Calculate(IList<ParameterValue> parameterValues)
		{
            // With no definition or no parameter list, an empty list is returned rather than null.
            if (_mechanicalSystemDefinition?.Parameters == null)
            {
                return new List<ParameterDefinition>();
            }
            var result = new List<ParameterDefinition>();
            foreach (var parameter in _mechanicalSystemDefinition.Parameters)
            {
                // The dependency holds parameter names, not numbers: if MinValue names "Stroke"
                // and the values list has Stroke = 50, the minimum becomes 50. The first match by
                // name wins, and a missing name or list gives null.
                double? min = parameterValues?.FirstOrDefault(a => a.Name == parameter?.MinMaxDependencyValue?.MinValue)?.Value;
                double? max = parameterValues?.FirstOrDefault(a => a.Name == parameter?.MinMaxDependencyValue?.MaxValue)?.Value;

                // Without any resolved limit the original definition instance is reused, not a
                // copy.
                if (!min.HasValue && !max.HasValue)
                {
                    result.Add(parameter);
                }
                else
                {
                    // Only one of the two limits may be set here; the helper keeps the
                    // definition's own value for the other.
                    result.Add(MinMaxHelper.BuildWithNewMinMaxValues(parameter, min, max));
                }
            }
	        return result;
        }
    }
}
