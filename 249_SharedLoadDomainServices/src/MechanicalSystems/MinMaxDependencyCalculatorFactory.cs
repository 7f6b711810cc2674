/*
 * Returns the rotary-table dependency calculator when the definition's Name equals the
 * rotary-table constant, and the default calculator for any other name. A null definition returns
 * null.
 */
using Shared.Load.DomainModel.MechanicalSystems.Constants;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using Shared.Load.DomainServices.MechanicalSystems.MinMaxDependencyCalculators;

namespace Shared.Load.DomainServices.MechanicalSystems;

public class MinMaxDependencyCalculatorFactory
{
    public static IMinMaxDependencyCalculator GetCalculator(MechanicalSystemDefinition definition)
    {
        if (definition == null)
        {
            return null;
        }

        if (definition.Name == CommonMechanicalSystemConstants.MechanicsTypeRotaryTable)
        {
            return new RotaryTableDependencyCalculator(definition);
        }

        return new DefaultMinMaxDependencyCalculator(definition);
    }
}
