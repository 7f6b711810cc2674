/*
 * Copies a parameter definition through the builder, replacing only its minimum and maximum, so
 * dependency calculators can tighten limits without changing the shared definition.
 */
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;

namespace Shared.Load.DomainServices.MechanicalSystems.MinMaxDependencyCalculators
{
    public class MinMaxHelper
    {
        /// <summary>
        /// Every property is passed on unchanged, including the dependency itself, so the copy can
        /// go through the same calculation again. A property added to the definition but not passed
        /// here would be lost on the copy.
        /// </summary>
        public static ParameterDefinition BuildWithNewMinMaxValues(ParameterDefinition parameter, double? minValue, double? maxValue)
        {
           return new ParameterDefinitionBuilder()
                .WithName(parameter.Name)
                .WithGroup(parameter.Group)
                .WithDisplayName(parameter.DisplayName)
                .WithUnitSymbol(parameter.UnitSymbol)
                .WithUnitSymbolScripted(parameter.UnitSymbolScripted)
                .WithInfoTooltip(parameter.InfoTooltip)
                .WithDisplayFormat(parameter.DisplayFormat)
                .WithUnitGroupId(parameter.UnitGroupId)
                .WithIsInteger(parameter.IsInteger)
                .WithMinValue(minValue ?? parameter.MinValue)
                .WithMaxValue(maxValue ?? parameter.MaxValue)
                .WithDefaultValue(parameter.DefaultValue)
                .WithIsOptional(parameter.IsOptional)
                .WithSignificantDigits(parameter.SignificantDigits)
                .WithDefaultUnitId(parameter.DefaultUnitId)
                .WithReadOnlyValue(parameter.ReadOnlyValue)
                .WithHiddenValue(parameter.HiddenValue)
                .WithMinMaxDependencyValue(parameter.MinMaxDependencyValue)
                .WithPossibleValues(parameter.PossibleValues)
                .WithSelectorValues(parameter.SelectorValues)
                .Build();
        }
    }
}
