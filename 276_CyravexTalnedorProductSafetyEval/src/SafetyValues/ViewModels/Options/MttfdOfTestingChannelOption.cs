/*
 * Offers the two testing-channel ranges, Smaller50 and GreaterOrEqual50, as a list option bound to
 * CalculationField.MttfdTestingChannel. OptionId serves both as the header text id and as the id
 * each entry is created with. The initial selection is the entry equal to
 * default(TestingChannelMttfd), otherwise Smaller50.
 */
using System.Collections.Generic;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation.Fields;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Common.ViewModels;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.SafetyValues.ViewModels.Options;

internal class MttfdOfTestingChannelOption : ListOptionViewModel<TestingChannelMttfd>
{
    private const string OptionId = "SafetyEvaluation.SafetyValues.TestingChannelMttfd";

    public MttfdOfTestingChannelOption(ITranslatorFactory translator)
        : base(OptionId, InitialValues(translator), CalculationField.MttfdTestingChannel, translator)
    {
    }

    private static IEnumerable<EnumOptionValueViewModel<TestingChannelMttfd>> InitialValues(ITranslatorFactory translator)
    {
        yield return new EnumOptionValueViewModel<TestingChannelMttfd>(OptionId, TestingChannelMttfd.Smaller50, translator);
        yield return new EnumOptionValueViewModel<TestingChannelMttfd>(OptionId, TestingChannelMttfd.GreaterOrEqual50, translator);
    }
}
