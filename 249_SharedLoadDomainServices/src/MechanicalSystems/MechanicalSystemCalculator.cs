/*
 * Runs the calculation pipeline for one mechanical system. A page calculator first derives
 * parameters from the entered values and selector choices. A min/max dependency calculator then
 * recomputes limits from the merged parameters, and a validator checks the parameters against
 * those limits. The result bundles the validated parameters, sorted into definition order, with
 * the limits and two consistency states. Cloning, equality and hashing cover all four fields.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Load.DomainModel.MechanicalSystems;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using Shared.Load.DomainServices.Interfaces;
using Siemens.Sizer.UnitHandling.Ids;
using System.Collections.Generic;
using System.Linq;

namespace Shared.Load.DomainServices.MechanicalSystems
{
    public sealed class MechanicalSystemCalculator : EqualityComparerBase<MechanicalSystemCalculator>, IMechanicalSystemCalculator
    {
        private readonly MechanicalSystemDefinition _mechanicalSystemDefinition;
        private readonly List<ParameterValue> _parameterValues;
        private readonly Dictionary<string, UnitId> _parameterUnits;
        private readonly Dictionary<string, string> _selectorValues;

        public MechanicalSystemCalculator(MechanicalSystemDefinition mechanicalSystemDefinition,
            List<ParameterValue> parameterValues,
            Dictionary<string, UnitId> parameterUnits,
            Dictionary<string, string> selectorValues)
        {
            _mechanicalSystemDefinition = mechanicalSystemDefinition;
            _parameterValues = parameterValues;
            _parameterUnits = parameterUnits;
            _selectorValues = selectorValues;
        }

        public MechanicalSystemValidationResult Calculate()
        {
            // Without a definition or entered values nothing can be derived. The method returns
            // empty parameter and limit lists and marks both consistency states as Error; selector
            // values are not checked here.
            if (_mechanicalSystemDefinition == null || _parameterValues == null)
            {
                return new MechanicalSystemValidationResult(new List<ParameterValue>(), new List<ParameterDefinition>(), ValidationResult.Error, ValidationResult.Error);
            }

            var calculatedParameters = MechanicalPageCalculatorFactory.GetCalculator(_mechanicalSystemDefinition, _parameterValues, _selectorValues).CalculateParameters().ToList();
            // Union yields the calculated values first, then each entered value not equal to one
            // already yielded, and drops duplicates under ParameterValue's default equality.
            // Entered values that the page calculator did not produce are therefore still present
            // for the next steps.
            calculatedParameters = calculatedParameters.Union(_parameterValues).ToList();
            // Limits can depend on any parameter, so they are recomputed from the merged list, and
            // this must happen before validation uses them.
            var updatedMinMaxLimits = MinMaxDependencyCalculatorFactory.GetCalculator(_mechanicalSystemDefinition).Calculate(calculatedParameters);
            // The validator returns its consistency state and passes the parameters it settled on
            // through the out argument. Those, not the merged list, are what get sorted and
            // returned.
            var parameterConsistencyResult = MechanicalSystemValidatorFactory.GetValidator(_mechanicalSystemDefinition, calculatedParameters, _selectorValues).TryValidate(updatedMinMaxLimits, out var updatedParameters);
            // This method always reports transmission consistency as Ok.
            var transmissionConsistencyResult = ValidationResult.Ok;
            updatedParameters = MechanicalSystemCalculationHelper.SortParametersByDefinition(updatedParameters, _mechanicalSystemDefinition);

            return new MechanicalSystemValidationResult(updatedParameters, updatedMinMaxLimits, parameterConsistencyResult, transmissionConsistencyResult);

        }

        /// <summary>
        /// A null definition stays null through the null-conditional call. The CloneDictionary
        /// results are rebuilt with ToDictionary so the clone holds plain Dictionary instances with
        /// identity-mapped keys and values.
        /// </summary>
        public IMechanicalSystemCalculator Clone()
        {
            var mechanicalSystemDefinitionClone = _mechanicalSystemDefinition?.Clone();
            var parameterValuesClone = _parameterValues.CloneList();
            var parameterUnitsClone = _parameterUnits
                .CloneDictionary(x => x, x => x)?
                .ToDictionary(x => x.Key, y => y.Value);
            var selectorValuesClone = _selectorValues
                .CloneDictionary(x => x, x => x)?
                .ToDictionary(x => x.Key, y => y.Value);
            return new MechanicalSystemCalculator(mechanicalSystemDefinitionClone, parameterValuesClone, parameterUnitsClone, selectorValuesClone);
        }

        public override bool Equals(object obj) => Equals(obj as MechanicalSystemCalculator);

        /// <summary>
        /// Compares the definitions with their default equality, the parameter lists in order, and
        /// the unit and selector maps as dictionaries.
        /// </summary>
        public bool Equals(MechanicalSystemCalculator other)
        {
            if (other is null)
                return false;

            if (!EqualityComparer<MechanicalSystemDefinition>.Default.Equals(_mechanicalSystemDefinition, other._mechanicalSystemDefinition))
                return false;

            if (!_parameterValues.SequenceEqualSafe(other._parameterValues))
                return false;

            if (!_parameterUnits.DictionariesEqual(other._parameterUnits))
                return false;

            if (!_selectorValues.DictionariesEqual(other._selectorValues))
                return false;

            return true;
        }

        /// <summary>
        /// Hashes collection contents rather than references, which keeps it consistent with the
        /// content-based Equals above.
        /// </summary>
        public override int GetHashCode() =>
            System.HashCode.Combine(
                _mechanicalSystemDefinition,
                _parameterValues.GetEnumerableHashCode(),
                _parameterUnits.GetEnumerableHashCode(),
                _selectorValues.GetEnumerableHashCode());
    }
}
