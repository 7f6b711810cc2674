/*
 * Lists None and Sil1 to Sil3 as a list option bound to CalculationField.Sil. None comes first and
 * is the fallback selection when no entry equals default(SafetyIntegrityLevel).
 * PfhdOptionViewModel.UpdateDescription looks up a limit for any selected level except None, so
 * each other level listed here is used as a lookup key there.
 */
using System.Collections.Generic;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation.Fields;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Common.ViewModels;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.SafetyValues.ViewModels.Options;

internal class SilOption : ListOptionViewModel<SafetyIntegrityLevel>
{
    private const string OptionId = "SafetyEvaluation.SafetyValues.Sil";

    public SilOption(ITranslatorFactory translator)
        : base(OptionId, InitialValues(translator), CalculationField.Sil, translator)
    {
    }

    private static IEnumerable<EnumOptionValueViewModel<SafetyIntegrityLevel>> InitialValues(ITranslatorFactory translator)
    {
        yield return new EnumOptionValueViewModel<SafetyIntegrityLevel>(OptionId, SafetyIntegrityLevel.None, translator);
        yield return new EnumOptionValueViewModel<SafetyIntegrityLevel>(OptionId, SafetyIntegrityLevel.Sil1, translator);
        yield return new EnumOptionValueViewModel<SafetyIntegrityLevel>(OptionId, SafetyIntegrityLevel.Sil2, translator);
        yield return new EnumOptionValueViewModel<SafetyIntegrityLevel>(OptionId, SafetyIntegrityLevel.Sil3, translator);
    }
}
