/*
 * Offers the architectural constraints choice as a fixed list of four enum values (Yes,
 * EmergencyStop, PositionSwitch, No) bound to CalculationField.ArchitecturalConstraints. The
 * constructor hands this lazily built list, the translator and Yes to ListOptionViewModel.
 */
using System.Collections.Generic;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation.Fields;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Common.ViewModels;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.SafetyValues.ViewModels.Options;

internal class ArchitecturalConstraintsOptionViewModel : ListOptionViewModel<ArchitecturalConstraints>
{
    /// <summary>
    /// Same string as the header text id passed to the base, and each value view model receives it
    /// as its option id.
    /// </summary>
    private const string OptionId = "SafetyEvaluation.SafetyValues.ArchitecturalConstraint";

    public ArchitecturalConstraintsOptionViewModel(ITranslatorFactory translator)
        : base("SafetyEvaluation.SafetyValues.ArchitecturalConstraint",
            InitialValues(translator),
            CalculationField.ArchitecturalConstraints,
            translator,
            ArchitecturalConstraints.Yes)
    {
    }

    /// <summary>
    /// Iterator: each enumeration creates new value view models, in the order they are offered.
    /// </summary>
    private static IEnumerable<EnumOptionValueViewModel<ArchitecturalConstraints>> InitialValues(ITranslatorFactory translator)
    {
        yield return new EnumOptionValueViewModel<ArchitecturalConstraints>(OptionId, ArchitecturalConstraints.Yes, translator);
        yield return new EnumOptionValueViewModel<ArchitecturalConstraints>(OptionId, ArchitecturalConstraints.EmergencyStop, translator);
        yield return new EnumOptionValueViewModel<ArchitecturalConstraints>(OptionId, ArchitecturalConstraints.PositionSwitch, translator);
        yield return new EnumOptionValueViewModel<ArchitecturalConstraints>(OptionId, ArchitecturalConstraints.No, translator);
    }
}
