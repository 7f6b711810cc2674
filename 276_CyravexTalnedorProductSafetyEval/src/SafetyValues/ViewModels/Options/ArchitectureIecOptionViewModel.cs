/*
 * Builds the IEC architecture option from three enum values (OneChannel, TwoChannel, None). It
 * passes them to ListOptionViewModel together with OneChannel and the translator.
 */
using System.Collections.Generic;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation.Fields;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Common.ViewModels;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.SafetyValues.ViewModels.Options;

/// <summary>
/// IEC architecture choice; it feeds no calculation field, so it carries
/// CalculationField.None.
/// </summary>
internal class ArchitectureIecOptionViewModel : ListOptionViewModel<ArchitectureIec>
{
    /// <summary>
    /// Reused as the option id of every value and equal to the header text id given to the base.
    /// </summary>
    private const string OptionId = "SafetyEvaluation.SafetyValues.ArchitectureIec";

    public ArchitectureIecOptionViewModel(ITranslatorFactory translator)
        : base("SafetyEvaluation.SafetyValues.ArchitectureIec",
            InitialValues(translator),
            CalculationField.None,
            translator,
            ArchitectureIec.OneChannel)
    {
    }

    /// <summary>
    /// The base receives this as a lazy sequence. Value view models are built only when it is
    /// enumerated, and anew on each enumeration.
    /// </summary>
    private static IEnumerable<EnumOptionValueViewModel<ArchitectureIec>> InitialValues(ITranslatorFactory translator)
    {
        yield return new EnumOptionValueViewModel<ArchitectureIec>(OptionId, ArchitectureIec.OneChannel, translator);
        yield return new EnumOptionValueViewModel<ArchitectureIec>(OptionId, ArchitectureIec.TwoChannel, translator);
        yield return new EnumOptionValueViewModel<ArchitectureIec>(OptionId, ArchitectureIec.None, translator);
    }
}
