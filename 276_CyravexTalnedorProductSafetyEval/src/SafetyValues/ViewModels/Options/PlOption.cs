/*
 * Lists the performance levels None and PlA through PlE, in ascending order, as a list option
 * bound to CalculationField.Pl. None is placed first, so it is the fallback selection when no
 * entry equals default(PerformanceLevel). PfhdOptionViewModel.UpdateDescription reads this
 * option's SelectedValue and skips a None selection, so choosing None leaves the Pfhd description
 * empty.
 */
using System.Collections.Generic;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation.Fields;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Common.ViewModels;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.SafetyValues.ViewModels.Options;

internal class PlOption : ListOptionViewModel<PerformanceLevel>
{
    private const string OptionId = "SafetyEvaluation.SafetyValues.Pl";

    public PlOption(ITranslatorFactory translator)
        : base(OptionId, InitialValues(translator), CalculationField.Pl, translator)
    {
    }

    private static IEnumerable<EnumOptionValueViewModel<PerformanceLevel>> InitialValues(ITranslatorFactory translator)
    {
        yield return new EnumOptionValueViewModel<PerformanceLevel>(OptionId, PerformanceLevel.None, translator);
        yield return new EnumOptionValueViewModel<PerformanceLevel>(OptionId, PerformanceLevel.PlA, translator);
        yield return new EnumOptionValueViewModel<PerformanceLevel>(OptionId, PerformanceLevel.PlB, translator);
        yield return new EnumOptionValueViewModel<PerformanceLevel>(OptionId, PerformanceLevel.PlC, translator);
        yield return new EnumOptionValueViewModel<PerformanceLevel>(OptionId, PerformanceLevel.PlD, translator);
        yield return new EnumOptionValueViewModel<PerformanceLevel>(OptionId, PerformanceLevel.PlE, translator);
    }
}
