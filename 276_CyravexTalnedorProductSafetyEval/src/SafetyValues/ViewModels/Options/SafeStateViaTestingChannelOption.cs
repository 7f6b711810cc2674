/*
 * Offers SafeState No and Yes as a list option bound to
 * CalculationField.SafeStateViaTestingChannel. No is listed first and is therefore the fallback
 * selection when no entry equals default(SafeState).
 */
using System.Collections.Generic;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation.Fields;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Common.ViewModels;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.SafetyValues.ViewModels.Options;

internal class SafeStateViaTestingChannelOption : ListOptionViewModel<SafeState>
{
    private const string OptionId = "SafetyEvaluation.SafetyValues.SafeStateViaTestingChannel";

    public SafeStateViaTestingChannelOption(ITranslatorFactory translator)
        : base(OptionId, InitialValues(translator), CalculationField.SafeStateViaTestingChannel, translator)
    {
    }

    private static IEnumerable<EnumOptionValueViewModel<SafeState>> InitialValues(ITranslatorFactory translator)
    {
        yield return new EnumOptionValueViewModel<SafeState>(OptionId, SafeState.No, translator);
        yield return new EnumOptionValueViewModel<SafeState>(OptionId, SafeState.Yes, translator);
    }
}
