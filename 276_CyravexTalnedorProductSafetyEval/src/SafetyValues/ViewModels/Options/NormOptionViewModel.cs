/*
 * Lists the safety standards as a list option in the order Iso138491, None, Iec62061. The base
 * constructor preselects the entry equal to default(SafetyStandard) before falling back to the
 * first one, so the initial choice depends on that enum's default value rather than on this order.
 */
using System.Collections.Generic;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation.Fields;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Common.ViewModels;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.SafetyValues.ViewModels.Options;

internal class NormOptionViewModel : ListOptionViewModel<SafetyStandard>
{
    private const string OptionId = "SafetyEvaluation.SafetyValues.SafetyNorm";

    public NormOptionViewModel(ITranslatorFactory translator)
        : base(OptionId, InitialValues(translator), CalculationField.None, translator)
    {
    }

    private static IEnumerable<EnumOptionValueViewModel<SafetyStandard>> InitialValues(ITranslatorFactory translator)
    {
        yield return new EnumOptionValueViewModel<SafetyStandard>(OptionId, SafetyStandard.Iso138491, translator);
        yield return new EnumOptionValueViewModel<SafetyStandard>(OptionId, SafetyStandard.None, translator);
        yield return new EnumOptionValueViewModel<SafetyStandard>(OptionId, SafetyStandard.Iec62061, translator);
    }
}
