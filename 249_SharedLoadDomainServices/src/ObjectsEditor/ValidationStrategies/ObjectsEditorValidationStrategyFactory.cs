/*
 * Picks the validation strategy that matches how an object's inertia is calculated.
 */
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects.ObjectsEditor;

namespace Shared.Load.DomainServices.ObjectsEditor.ValidationStrategies
{
    public sealed class ObjectsEditorValidationStrategyFactory
    {

        /// <summary>
        /// Returns a new validator on each call, or null for a null object or an unlisted method.
        /// </summary>
        public IObjectsEditorValidationStrategy GetStrategy(ObjectData objectData) => objectData?.CalculationMethod switch
        {
            InertiaCalculationMethod.ByMass => new ObjectsValidatorMass(),
            InertiaCalculationMethod.ByDensity => new ObjectsValidatorDensity(),
            _ => null,
        };

    }
}
