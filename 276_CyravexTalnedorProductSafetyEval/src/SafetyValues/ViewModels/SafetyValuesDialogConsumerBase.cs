/*
 * Gives derived consumers of a safety values dialog short protected access to each option view
 * model the dialog exposes, plus a helper that selects an entry in a list option by value. Each
 * property reads through the stored dialog on every access rather than keeping its own copy of the
 * option, so a subclass always sees whatever the dialog returns at that moment. The dialog must be
 * supplied at construction, and nothing here checks it for null.
 */
using System.Linq;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Common.ViewModels;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.SafetyValues.ViewModels.Options;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.SafetyValues.ViewModels;

/// <summary>
/// Abstract, so it is only used through subclasses, which all work against the one Dialog instance
/// passed to the constructor.
/// </summary>
internal abstract class SafetyValuesDialogConsumerBase
{
    /// <summary>
    /// Readonly and set once in the constructor; every option property below reads from it, so a
    /// consumer stays bound to a single dialog for its lifetime.
    /// </summary>
    protected readonly ISafetyValuesDialog Dialog;

    protected SafetyValuesDialogConsumerBase(ISafetyValuesDialog dialog)
    {
        Dialog = dialog;
    }

    /// <summary>
    /// Each of these expression-bodied properties forwards to the same-named member of Dialog and
    /// adds no logic, so changing what a subclass sees means changing the dialog itself.
    /// </summary>
    protected ListOptionViewModel<ArchitecturalConstraints> ArchitecturalConstraintsOption =>
        Dialog.ArchitecturalConstraintsOption;

    protected DisplayOptionViewModel B10DDisplayOption =>
        Dialog.B10DDisplayOption;

    protected IntegerOptionViewModel B10DOption =>
        Dialog.B10DOption;

    protected IntegerOptionViewModel B10Option =>
        Dialog.B10Option;

    protected CalculationFaultRateOptionViewModel CalculationFaultRateOption =>
        Dialog.CalculationFaultRateOption;

    protected CcfFactorsOptionViewModel CcfFactorOption =>
        Dialog.CcfFactorOption;

    protected DisplayOptionViewModel CcfPointsDisplayOption =>
        Dialog.CcfPointsDisplayOption;

    protected CcfPointsOptionViewModel CcfPointsOption =>
        Dialog.CcfPointsOption;

    protected DcOptionViewModel DcOption =>
        Dialog.DcOption;

    protected BooleanOptionViewModel WellTriedComponentsOption =>
        Dialog.WellTriedComponentsOption;

    protected StringOptionViewModel DescriptionOption =>
        Dialog.DescriptionOption;

    protected ListOptionViewModel<ArchitectureIec> IecArchitectureOption =>
        Dialog.IecArchitectureOption;

    protected ListOptionViewModel<ArchitectureIso> IsoArchitectureOption =>
        Dialog.IsoArchitectureOption;

    protected DisplayOptionViewModel LambdaDDisplayOption =>
        Dialog.LambdaDDisplayOption;

    protected DoubleOptionViewModel LambdaDOption =>
        Dialog.LambdaDOption;

    protected IntegerOptionViewModel MaxServiceLifetimeT1Option =>
        Dialog.MaxServiceLifetimeT1Option;

    protected IntegerOptionViewModel MtbfOption =>
        Dialog.MtbfOption;

    protected DisplayOptionViewModel MttfdDisplayOption =>
        Dialog.MttfdDisplayOption;

    protected MttfdOfTestingChannelOption MttfdOfTestingChannelOption =>
        Dialog.MttfdOfTestingChannelOption;

    protected IntegerOptionViewModel MttfdOption =>
        Dialog.MttfdOption;

    protected IntegerOptionViewModel MttfOption =>
        Dialog.MttfOption;

    protected ListOptionViewModel<SafetyStandard> NormOption =>
        Dialog.NormOption;

    protected StringOptionViewModel OrderNumberOption =>
        Dialog.OrderNumberOption;

    protected StringOptionViewModel ManufacturerOption =>
        Dialog.ManufacturerOption;

    protected DisplayOptionViewModel PfhdDisplayOption =>
        Dialog.PfhdDisplayOption;

    protected PfhdOptionViewModel PfhdOption =>
        Dialog.PfhdOption;

    protected DisplayOptionViewModel PlDisplayOption =>
        Dialog.PlDisplayOption;

    protected PlOption PlOption =>
        Dialog.PlOption;

    protected IntegerOptionViewModel RatioOfDangerousFailuresOption =>
        Dialog.RatioOfDangerousFailuresOption;

    protected SafeStateViaTestingChannelOption SafeStateOption =>
        Dialog.SafeStateOption;

    protected DisplayOptionViewModel SilClDisplayOption =>
        Dialog.SilClDisplayOption;

    protected DisplayOptionViewModel SilDisplayOption =>
        Dialog.SilDisplayOption;

    protected SilOption SilOption =>
        Dialog.SilOption;

    protected ListOptionViewModel<SubsystemType> SubsystemOption =>
        Dialog.SubsystemOption;

    protected FrequencyOptionViewModel TestIntervalT2Option =>
        Dialog.TestIntervalT2Option;

    protected DisplayOptionViewModel WearRelatedServiceLifeDisplayOption =>
        Dialog.WearRelatedServiceLifeDisplayOption;

    protected DoubleOptionViewModel WearRelatedServiceLifeOption =>
        Dialog.WearRelatedServiceLifeOption;

    /// <summary>
    /// Searches AvailableValues by the wrapped Value using object.Equals, so struct values are
    /// compared by content after boxing. If value is absent, the entry matching fallback is taken
    /// instead. With fallback left at default(T), an enum option falls back to its zero-valued
    /// member. When neither search matches, SelectedValue ends up null.
    /// </summary>
    protected static void SelectValue<T>(ListOptionViewModel<T> option, T value, T fallback = default) where T : struct
    {
        // Sometimes the value can not be converted. As fallback the given fallback value is chosen...
        option.SelectedValue = option.AvailableValues.FirstOrDefault(v => Equals(v.Value, value))
                               ?? option.AvailableValues.FirstOrDefault(v => Equals(v.Value, fallback));
    }
}
