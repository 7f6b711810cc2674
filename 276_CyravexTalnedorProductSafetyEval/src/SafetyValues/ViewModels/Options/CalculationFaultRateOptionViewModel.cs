/*
 * Offers the fault-rate calculation method, whose list depends on the safety standard and the
 * subsystem type. GetValues builds the list: non-Evaluation subsystems get the seven base entries
 * from None to Mttfd, then Iec62061 appends Sil and Iso138491 appends Pl, while other standards
 * append nothing. If that leaves the list empty, a lone None entry is added. OnNormChanged
 * rebuilds the list when the standard or subsystem changes and keeps the selected enum value where
 * it still exists.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation.Fields;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Common.ViewModels;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.SafetyValues.ViewModels.Options;

internal class CalculationFaultRateOptionViewModel : ListOptionViewModel<CalculationFaultrate>
{
    private const string OptionId = "SafetyEvaluation.SafetyValues.CalculationFaultRate";

    /// <summary>
    /// Kept because OnNormChanged has to rebuild the values after construction.
    /// </summary>
    private readonly ITranslatorFactory _translator;

    public CalculationFaultRateOptionViewModel(SafetyStandard norm, SubsystemType subsystem, ITranslatorFactory translator)
        : base("SafetyEvaluation.SafetyValues.CalculationFaultRate",
            GetValues(norm, subsystem, translator),
            CalculationField.None,
            translator,
            CalculationFaultrate.None)
    {
        _translator = translator;
    }

    private static ObservableCollection<EnumOptionValueViewModel<CalculationFaultrate>> GetValues(SafetyStandard norm, SubsystemType subsystem, ITranslatorFactory translator)
    {
        var defaultOptions = InitialValues(translator);

        var options = new ObservableCollection<EnumOptionValueViewModel<CalculationFaultrate>>();

        // Evaluation subsystems skip the base entries, so for them only the standard-specific
        // entry, if any, remains.
        if (subsystem != SubsystemType.Evaluation) // include all options for A and B.
        {
            foreach (var option in defaultOptions)
            {
                options.Add(option);
            }
        }

        // Example: Iso138491 with a non-Evaluation subsystem yields eight entries ending in Pl,
        // and Iec62061 with Evaluation yields only Sil.
        switch (norm)
        {
            case SafetyStandard.Iec62061:
                options.Add(new EnumOptionValueViewModel<CalculationFaultrate>(OptionId,
                    CalculationFaultrate.Sil, translator));
                break;
            case SafetyStandard.Iso138491:
                options.Add(new EnumOptionValueViewModel<CalculationFaultrate>(OptionId,
                    CalculationFaultrate.Pl, translator));
                break;
        }

        // Reached only for Evaluation subsystems with a standard other than the two handled above.
        // Adding None gives the list one entry.
        if (options.Count == 0)
        {
            options.Add(CreateNoneCalculationFaultrateOption(translator));
        }

        return options;
    }

    private static IEnumerable<EnumOptionValueViewModel<CalculationFaultrate>> InitialValues(ITranslatorFactory translator)
    {
        yield return CreateNoneCalculationFaultrateOption(translator);
        yield return new EnumOptionValueViewModel<CalculationFaultrate>(OptionId,
            CalculationFaultrate.B10, translator);
        yield return new EnumOptionValueViewModel<CalculationFaultrate>(OptionId,
            CalculationFaultrate.B10D, translator);
        yield return new EnumOptionValueViewModel<CalculationFaultrate>(OptionId,
            CalculationFaultrate.LambdaD, translator);
        yield return new EnumOptionValueViewModel<CalculationFaultrate>(OptionId,
            CalculationFaultrate.Mtbf, translator);
        yield return new EnumOptionValueViewModel<CalculationFaultrate>(OptionId,
            CalculationFaultrate.Mttf, translator);
        yield return new EnumOptionValueViewModel<CalculationFaultrate>(OptionId,
            CalculationFaultrate.Mttfd, translator);
    }

    /// <summary>
    /// Shared by the base list and the empty-list fallback, so both use the same option id.
    /// </summary>
    private static EnumOptionValueViewModel<CalculationFaultrate> CreateNoneCalculationFaultrateOption(ITranslatorFactory translator)
    {
        return new EnumOptionValueViewModel<CalculationFaultrate>(OptionId,
            CalculationFaultrate.None, translator);
    }

    public void OnNormChanged(SafetyStandard norm, SubsystemType subsystem)
    {
        AvailableValues = GetValues(norm, subsystem, _translator);
        // The lambda reads the old selection before the assignment. If its enum value is absent
        // from the new list, for instance Mttf after switching to Evaluation with Iec62061, the
        // first entry (Sil) is selected instead.
        SelectedValue = AvailableValues.FirstOrDefault(v => SelectedValue?.Value == v.Value) ?? AvailableValues.FirstOrDefault();
    }
}
