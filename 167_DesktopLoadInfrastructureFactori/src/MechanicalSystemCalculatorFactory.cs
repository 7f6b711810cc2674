/*
 * Builds a mechanical system calculator for one axis from the definition, parameter values, unit
 * values and selector values stored on its mechanical system. An axis without a load group or
 * mechanical system gets a calculator built entirely from nulls.
 */
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using Shared.Load.DomainServices.Interfaces;
using Shared.Load.DomainServices.MechanicalSystems;
using Desktop.Load.Infrastructure.Factories.Interfaces;

namespace Desktop.Load.Infrastructure.Factories
{
    public class MechanicalSystemCalculatorFactory : IMechanicalSystemCalculatorFactory
    {
        private readonly IReadOnlyProject _project;

        public MechanicalSystemCalculatorFactory(IReadOnlyProject project)
        {
            _project = project;
        }

        public IMechanicalSystemCalculator Create(string axisId)
        {
            var mechanicalSystemAdapter = _project.GetAxis(axisId)?.GetLoadAdapter().GetLoadGroup()?.GetMechanicalSystem();

            if (mechanicalSystemAdapter == null)
            {
                // An unknown axis or one without a mechanical system still gets a calculator
                // rather than null.
                return new MechanicalSystemCalculator(null, null, null, null);
            }

            // Each lookup's success flag is ignored, and its out value is passed to the calculator
            // as it stands.
            mechanicalSystemAdapter.TryGetMechanicalSystemDefinition(out var mechanicalSystemDefinition);
            mechanicalSystemAdapter.TryGetParameterValues(out var parameterValues);
            mechanicalSystemAdapter.TryGetUnitValues(out var unitValues);
            mechanicalSystemAdapter.TryGetSelectorValues(out var selectorValues);
            
            return new MechanicalSystemCalculator(mechanicalSystemDefinition, parameterValues, unitValues, selectorValues);
        }
    }
}
