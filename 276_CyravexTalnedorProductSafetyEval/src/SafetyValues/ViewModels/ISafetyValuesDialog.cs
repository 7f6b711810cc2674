/*
 * Internal contract for the safety values dialog's view model. It exposes one typed option view
 * model for each entered or shown value, such as architecture, Mttfd, Pfhd, Pl and Sil, plus a
 * flag that reports whether the base options are filled. The options come in several kinds: list
 * options over a value type, integer, double, string, boolean and display-only options, and some
 * specialized ones. UpdateOptions reapplies a collection of FieldInformation to these options.
 */
using System.Collections.Generic;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation.Fields;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.SafetyValues.ViewModels.Options;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.SafetyValues.ViewModels;

internal interface ISafetyValuesDialog
{
    bool AllBaseOptionsFilled { get; }
    ListOptionViewModel<ArchitecturalConstraints> ArchitecturalConstraintsOption { get; }
    /// <summary>
    /// Several values pair an editable option with a display-only counterpart, for example
    /// B10DDisplayOption beside B10DOption.
    /// </summary>
    DisplayOptionViewModel B10DDisplayOption { get; }
    IntegerOptionViewModel B10DOption { get; }
    IntegerOptionViewModel B10Option { get; }
    CalculationFaultRateOptionViewModel CalculationFaultRateOption { get; }
    CcfFactorsOptionViewModel CcfFactorOption { get; }
    DisplayOptionViewModel CcfPointsDisplayOption { get; }
    CcfPointsOptionViewModel CcfPointsOption { get; }
    DcOptionViewModel DcOption { get; }
    StringOptionViewModel DescriptionOption { get; }
    /// <summary>
    /// IEC and ISO architecture choices are separate list options, and each has its own value type.
    /// </summary>
    ListOptionViewModel<ArchitectureIec> IecArchitectureOption { get; }
    ListOptionViewModel<ArchitectureIso> IsoArchitectureOption { get; }
    DisplayOptionViewModel LambdaDDisplayOption { get; }
    DoubleOptionViewModel LambdaDOption { get; }
    IntegerOptionViewModel MaxServiceLifetimeT1Option { get; }
    IntegerOptionViewModel MtbfOption { get; }
    DisplayOptionViewModel MttfdDisplayOption { get; }
    MttfdOfTestingChannelOption MttfdOfTestingChannelOption { get; }
    IntegerOptionViewModel MttfdOption { get; }
    IntegerOptionViewModel MttfOption { get; }
    ListOptionViewModel<SafetyStandard> NormOption { get; }    
    StringOptionViewModel OrderNumberOption { get; }
    StringOptionViewModel ManufacturerOption { get; }
    DisplayOptionViewModel PfhdDisplayOption { get; }
    PfhdOptionViewModel PfhdOption { get; }
    DisplayOptionViewModel PlDisplayOption { get; }
    PlOption PlOption { get; }
    IntegerOptionViewModel RatioOfDangerousFailuresOption { get; }
    SafeStateViaTestingChannelOption SafeStateOption { get; }
    /// <summary>
    /// SilClDisplayOption has no matching editable option, unlike SilDisplayOption, which pairs
    /// with SilOption.
    /// </summary>
    DisplayOptionViewModel SilClDisplayOption { get; }
    DisplayOptionViewModel SilDisplayOption { get; }
    SilOption SilOption { get; }
    ListOptionViewModel<SubsystemType> SubsystemOption { get; }
    FrequencyOptionViewModel TestIntervalT2Option { get; }
    DisplayOptionViewModel WearRelatedServiceLifeDisplayOption { get; }
    DoubleOptionViewModel WearRelatedServiceLifeOption { get; }
    BooleanOptionViewModel WellTriedComponentsOption { get; }

    /// <summary>
    /// The field information arrives as a read-only collection, so this interface offers no way for
    /// callers to add to it or remove from it.
    /// </summary>
    void UpdateOptions(IReadOnlyCollection<FieldInformation> fieldInfo);
}
