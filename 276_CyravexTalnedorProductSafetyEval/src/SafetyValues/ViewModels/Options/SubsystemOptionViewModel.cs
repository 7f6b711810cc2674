/*
 * Lists subsystem types as a list option under CalculationField.None, always starting with None.
 * When a use case is given, its SubsystemTypes follow in their own order. Without one, the fixed
 * set Detection, Evaluation, Reaction is offered.
 */
using System.Collections.Generic;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation.Fields;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Data;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Common.ViewModels;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.SafetyValues.ViewModels.Options;

internal class SubsystemOptionViewModel : ListOptionViewModel<SubsystemType>
{
    private const string OptionId = "SafetyEvaluation.SafetyValues.Subsystem";

    public SubsystemOptionViewModel(ITranslatorFactory translator, UseCase useCase)
        : base(OptionId, InitialValues(translator, useCase), CalculationField.None, translator)
    {
    }

    private static IEnumerable<EnumOptionValueViewModel<SubsystemType>> InitialValues(ITranslatorFactory translator, UseCase useCase)
    {
        yield return new EnumOptionValueViewModel<SubsystemType>(OptionId, SubsystemType.None, translator);

        // The iterator runs inside the base constructor, so the use case's types are read once at
        // construction and later changes are not reflected. A None among them would appear twice.
        if (useCase != null)
        {
            foreach (var subsystemType in useCase.SubsystemTypes)
            {
                yield return new EnumOptionValueViewModel<SubsystemType>(OptionId, subsystemType, translator);
            }
        }
        else
        {
            yield return new EnumOptionValueViewModel<SubsystemType>(OptionId, SubsystemType.Detection, translator);
            yield return new EnumOptionValueViewModel<SubsystemType>(OptionId, SubsystemType.Evaluation, translator);
            yield return new EnumOptionValueViewModel<SubsystemType>(OptionId, SubsystemType.Reaction, translator);
        }
    }
}
