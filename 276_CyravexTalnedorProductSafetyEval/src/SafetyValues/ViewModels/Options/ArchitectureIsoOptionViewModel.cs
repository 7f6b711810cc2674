/*
 * Builds the ISO category option bound to CalculationField.ArchitectureIso, with a header text id
 * chosen by the caller. The forTwoChannels flag narrows the list: false gives CatB, Cat1, Cat2,
 * Cat3, Cat4 and None, while true gives only Cat3 and Cat4.
 */
using System.Collections.Generic;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation.Fields;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Common.ViewModels;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.SafetyValues.ViewModels.Options;

internal class ArchitectureIsoOptionViewModel : ListOptionViewModel<ArchitectureIso>
{
    private const string OptionId = "SafetyEvaluation.SafetyValues.ArchitectureIso";

    /// <summary>
    /// forTwoChannels defaults to false, so callers that omit it get the full six-entry list.
    /// </summary>
    public ArchitectureIsoOptionViewModel(string textId,
        ITranslatorFactory translator,
        bool forTwoChannels = false)
        : base(textId, InitialValues(translator, forTwoChannels), CalculationField.ArchitectureIso, translator,
            ArchitectureIso.CatB)
    {
    }

    private static IEnumerable<EnumOptionValueViewModel<ArchitectureIso>> InitialValues(
        ITranslatorFactory translator, bool forTwoChannels)
    {
        // The lower categories come before Cat3 and Cat4, and None comes last. The flag therefore
        // only trims both ends, and the remaining entries keep their order.
        if (forTwoChannels == false)
        {
            yield return new EnumOptionValueViewModel<ArchitectureIso>(OptionId, ArchitectureIso.CatB,
                translator);
            yield return new EnumOptionValueViewModel<ArchitectureIso>(OptionId, ArchitectureIso.Cat1,
                translator);
            yield return new EnumOptionValueViewModel<ArchitectureIso>(OptionId, ArchitectureIso.Cat2,
                translator);
        }

        yield return new EnumOptionValueViewModel<ArchitectureIso>(OptionId, ArchitectureIso.Cat3,
            translator);
        yield return new EnumOptionValueViewModel<ArchitectureIso>(OptionId, ArchitectureIso.Cat4,
            translator);

        if (forTwoChannels == false)
        {
            yield return new EnumOptionValueViewModel<ArchitectureIso>(OptionId, ArchitectureIso.None,
                translator);
        }
    }
}
