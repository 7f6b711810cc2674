/*
 * Turns the dialog's chosen fault-rate input (B10, B10D, lambdaD, MTBF, MTTF, MTTFd, or a directly
 * selected PL/SIL) into derived reliability figures, a PFHD and a resulting SIL or PL.
 * CalculateResultValues is the entry point: it stops early unless all base options are filled and
 * the norm is IEC 62061 or ISO 13849-1, then hands off to one private Calculate method chosen by
 * the fault-rate option. Each of those writes intermediate values into the dialog's option objects
 * and their display counterparts. They then get a PFHD either through lambdaD (IEC) or through
 * MTTFd (ISO), and most finish in SetLevelFromPfhd. Kernel results are unwrapped with ValueOr
 * fallbacks (NaN, 0 or a None value), so a failed step flows on rather than throwing. The public
 * CalculateMttfd returns an MTTFd for the current input without writing any option.
 */
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation.Fields;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation.Values;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.SafetyValues.ViewModels.Options;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.SafetyValues.ViewModels;

/// <summary>
/// Represents a base calculation class for safety values which depend on the common <see cref="ISafetyValuesDialog"/>.
/// </summary>
internal class SafetyValuesDialogCalculation : SafetyValuesDialogConsumerBase
{
    #region Constructor

    /// <summary>
    /// Builds its own kernel and result formatter, and gives the formatter the same culture
    /// provider that is later used to format PFHD values.
    /// </summary>
    public SafetyValuesDialogCalculation(ISafetyValuesDialog dialog, ICultureProvider cultureProvider) : base(dialog)
    {
        _cultureProvider = cultureProvider;
        _kernel = new CalculationKernel();
        _resultFormatter = new ResultFormatter(cultureProvider);
    }

    #endregion

    #region Properties

    /// <summary>
    /// The calculated SIL or SIL CL.
    /// </summary>
    public SafetyIntegrityLevel LimitedSil { get; private set; }

    #endregion

    #region Fields

    /// <summary>
    /// Read on every run to format PFHD in exponential notation for the current culture.
    /// </summary>
    private readonly ICultureProvider _cultureProvider;
    /// <summary>
    /// All formulas live in the kernel; its results are unwrapped here with ValueOr, so each call
    /// site picks its own fallback.
    /// </summary>
    private readonly ICalculationKernel _kernel;
    private readonly ResultFormatter _resultFormatter;

    #endregion

    #region Public methods

    /// <summary>
    /// B10 path: derives B10D from B10 and the ratio of dangerous failures, then computes lambdaD
    /// (IEC) or MTTFd (ISO), PFHD, wear-related service life and finally the level.
    /// </summary>
    private void CalculateB10(bool isIec)
    {
        // When the kernel yields no result, B10D.None is used and flows into both the stored
        // option and the display.
        var b10d = _kernel.B10D((double)B10Option.Value, Percent.FromNumber(RatioOfDangerousFailuresOption.Value)).ValueOr(B10D.None);
        // The cast truncates, e.g. 1234.7 is stored as 1234; the wear-related service life below
        // reads this truncated option, while the display and the ISO MTTFd use the unrounded b10d.
        B10DOption.Value = (long) b10d.Value;
        B10DDisplayOption.SetValue(b10d.Value);

        Pfhd pfhd;
        if (isIec)
        {
            //IEC 62061
            var t1 = MaxServiceLifetimeT1Option.Value;
            // The test interval is converted by the kernel into the T2 form that
            // PfhdFromLambdaDIec expects; every IEC branch does the same.
            var t2 = _kernel.T2(TestIntervalT2Option.Value);
            // A failed lambdaD becomes NaN, which is stored, displayed and passed on to the PFHD
            // calculation unchanged.
            var lambdaD = _kernel.LambdaDFromB10((double)B10Option.Value, Percent.FromNumber(RatioOfDangerousFailuresOption.Value), t2).ValueOr(double.NaN);
            LambdaDOption.Value = lambdaD;
            LambdaDDisplayOption.SetValue(lambdaD);
            // The CCF enum selection is turned into a percent by CcfFactorAsPercent before it
            // reaches the kernel.
            pfhd = _kernel.PfhdFromLambdaDIec(lambdaD, IecArchitectureOption.SelectedValue.Value, Percent.FromNumber(DcOption.Value), t1, t2, CcfFactorAsPercent(CcfFactorOption.SelectedValue.Value)).ValueOr(Pfhd.None);
        }
        else
        {
            //ISO 13849-1
            var mttfd = _kernel.MttfdFromB10D(b10d, TestIntervalT2Option.Value).ValueOr(0.0);
            // The option keeps a truncated long, while the double mttfd is used for the display
            // and the PFHD below.
            MttfdOption.Value = (long)mttfd;
            MttfdDisplayOption.SetValue(_resultFormatter.Duration(mttfd, 2));

            pfhd = _kernel.PfhdFromMttfdIso(mttfd, IsoArchitectureOption.SelectedValue.Value, Percent.FromNumber(DcOption.Value), CcfPointsOption.SelectedValue.Value, SubsystemOption.SelectedValue.Value, MttfdOfTestingChannelOption.SelectedValue.Value).ValueOr(Pfhd.None);
        }
        // Pfhd.None from a failed calculation is stored and formatted like any other value.
        PfhdOption.Value = pfhd;
        PfhdDisplayOption.SetValue(pfhd.ToExponentialString(_cultureProvider.GetCurrentCulture()));

        // Wear-related service life is computed for both norms from the stored B10D and the test
        // interval, falling back to 0.
        var wearRelatedServiceLife = _kernel.WearRelatedServiceLifeFromB10d(new B10D(B10DOption.Value), TestIntervalT2Option.Value).ValueOr(0);
        WearRelatedServiceLifeOption.Value = wearRelatedServiceLife;
        WearRelatedServiceLifeDisplayOption.SetValue(_resultFormatter.Duration(wearRelatedServiceLife, 2));

        // Runs last so the level is based on the PFHD just computed.
        SetLevelFromPfhd(pfhd, isIec);
    }

    /// <summary>
    /// B10D path: B10D is the user's input, so the steps match CalculateB10 without the B10
    /// derivation.
    /// </summary>
    private void CalculateB10D(bool isIec)
    {
        var b10d = B10DOption.Value;
        B10DDisplayOption.SetValue(b10d);

        Pfhd pfhd;

        if (isIec)
        {
            // IEC 62061:
            var t1 = MaxServiceLifetimeT1Option.Value;
            var t2 = _kernel.T2(TestIntervalT2Option.Value);
            // The stored long is wrapped in a new B10D before each kernel call.
            var lambdaD = _kernel.LambdaDFromB10D(new B10D(B10DOption.Value), t2).ValueOr(double.NaN);
            LambdaDOption.Value = lambdaD;
            LambdaDDisplayOption.SetValue(lambdaD);
            pfhd = _kernel.PfhdFromLambdaDIec(lambdaD, IecArchitectureOption.SelectedValue.Value, Percent.FromNumber(DcOption.Value), t1, t2, CcfFactorAsPercent(CcfFactorOption.SelectedValue.Value)).ValueOr(Pfhd.None);
        }
        else
        {
            var mttfd = _kernel.MttfdFromB10D(new B10D(B10DOption.Value), TestIntervalT2Option.Value).ValueOr(0.0);
            MttfdOption.Value = (long)mttfd;
            MttfdDisplayOption.SetValue(_resultFormatter.Duration(mttfd, 2));
            pfhd = _kernel.PfhdFromMttfdIso(mttfd, IsoArchitectureOption.SelectedValue.Value, Percent.FromNumber(DcOption.Value), CcfPointsOption.SelectedValue.Value, SubsystemOption.SelectedValue.Value, MttfdOfTestingChannelOption.SelectedValue.Value).ValueOr(Pfhd.None);
        }

        PfhdOption.Value = pfhd;
        PfhdDisplayOption.SetValue(pfhd.ToExponentialString(_cultureProvider.GetCurrentCulture()));

        var wearRelatedServiceLife = _kernel.WearRelatedServiceLifeFromB10d(new B10D(B10DOption.Value), TestIntervalT2Option.Value).ValueOr(0);
        WearRelatedServiceLifeOption.Value = wearRelatedServiceLife;
        WearRelatedServiceLifeDisplayOption.SetValue(_resultFormatter.Duration(wearRelatedServiceLife, 2));

        SetLevelFromPfhd(pfhd, isIec);
    }

    /// <summary>
    /// LambdaD path: IEC uses the entered lambdaD directly, ISO converts it to MTTFd first; no
    /// wear-related service life is computed here.
    /// </summary>
    private void CalculateLambdaD(bool isIec)
    {
        Pfhd pfhd;

        if (isIec)
        {
            var t1 = MaxServiceLifetimeT1Option.Value;
            var t2 = _kernel.T2(TestIntervalT2Option.Value);
            var lambdaD = LambdaDOption.Value;
            LambdaDDisplayOption.SetValue(lambdaD);
            pfhd = _kernel.PfhdFromLambdaDIec(lambdaD, IecArchitectureOption.SelectedValue.Value, Percent.FromNumber(DcOption.Value), t1, t2, CcfFactorAsPercent(CcfFactorOption.SelectedValue.Value)).ValueOr(Pfhd.None);
        }
        else
        {
            // Failure gives 0, which is stored and fed into the ISO PFHD calculation.
            var mttfd = _kernel.MttfdFromLambdaD(LambdaDOption.Value).ValueOr(0.0);
            MttfdOption.Value = (long)mttfd;
            MttfdDisplayOption.SetValue(_resultFormatter.Duration(mttfd, 2));
            pfhd = _kernel.PfhdFromMttfdIso(mttfd, IsoArchitectureOption.SelectedValue.Value, Percent.FromNumber(DcOption.Value), CcfPointsOption.SelectedValue.Value, SubsystemOption.SelectedValue.Value, MttfdOfTestingChannelOption.SelectedValue.Value).ValueOr(Pfhd.None);
        }

        PfhdOption.Value = pfhd;
        PfhdDisplayOption.SetValue(pfhd.ToExponentialString(_cultureProvider.GetCurrentCulture()));

        SetLevelFromPfhd(pfhd, isIec);
    }

    /// <summary>
    /// MTBF path: IEC derives lambdaD from MTBF and the ratio of dangerous failures; ISO goes MTBF
    /// to MTTF to MTTFd, storing each step truncated.
    /// </summary>
    private void CalculateMtbf(bool isIec)
    {
        Pfhd pfhd;

        if (isIec)
        {
            var t1 = MaxServiceLifetimeT1Option.Value;
            var t2 = _kernel.T2(TestIntervalT2Option.Value);
            var lambdaD = _kernel.LambdaDFromMtbf(MtbfOption.Value, Percent.FromNumber(RatioOfDangerousFailuresOption.Value)).ValueOr(double.NaN);
            LambdaDOption.Value = lambdaD;
            LambdaDDisplayOption.SetValue(lambdaD);
            // Only this IEC branch checks visibility: with DcOption hidden, diagnostic coverage is
            // taken as zero instead of the option's value.
            var dcAsPercent = DcOption.IsVisible ? Percent.FromNumber(DcOption.Value) : Percent.Zero;
            pfhd = _kernel.PfhdFromLambdaDIec(lambdaD, IecArchitectureOption.SelectedValue.Value, dcAsPercent, t1, t2, CcfFactorAsPercent(CcfFactorOption.SelectedValue.Value)).ValueOr(Pfhd.None);
        }
        else
        {
            // MTTF is stored truncated, but the unrounded double is used to derive MTTFd.
            var mttf = _kernel.MttfFromMtbf(MtbfOption.Value).ValueOr(0.0);
            MttfOption.Value = (long)mttf;
            var mttfd = _kernel.MttfdFromMttf(mttf, Percent.FromNumber(RatioOfDangerousFailuresOption.Value)).ValueOr(0d);
            MttfdOption.Value = (long)mttfd;
            MttfdDisplayOption.SetValue(_resultFormatter.Duration(mttfd, 2));
            pfhd = _kernel.PfhdFromMttfdIso(mttfd, IsoArchitectureOption.SelectedValue.Value, Percent.FromNumber(DcOption.Value), CcfPointsOption.SelectedValue.Value, SubsystemOption.SelectedValue.Value, MttfdOfTestingChannelOption.SelectedValue.Value).ValueOr(Pfhd.None);
        }

        PfhdOption.Value = pfhd;
        PfhdDisplayOption.SetValue(pfhd.ToExponentialString(_cultureProvider.GetCurrentCulture()));

        SetLevelFromPfhd(pfhd, isIec);
    }

    /// <summary>
    /// MTTF path: both norms scale MTTF by the ratio of dangerous failures, IEC to lambdaD and ISO
    /// to MTTFd.
    /// </summary>
    private void CalculateMttf(bool isIec)
    {
        Pfhd pfhd;

        if (isIec)
        {
            var t1 = MaxServiceLifetimeT1Option.Value;
            var t2 = _kernel.T2(TestIntervalT2Option.Value);
            var lambdaD = _kernel.LambdaDFromMttf(MttfOption.Value, Percent.FromNumber(RatioOfDangerousFailuresOption.Value)).ValueOr(double.NaN);
            LambdaDOption.Value = lambdaD;
            LambdaDDisplayOption.SetValue(lambdaD);

            pfhd = _kernel.PfhdFromLambdaDIec(lambdaD, IecArchitectureOption.SelectedValue.Value, Percent.FromNumber(DcOption.Value), t1, t2, CcfFactorAsPercent(CcfFactorOption.SelectedValue.Value)).ValueOr(Pfhd.None);
        }
        else
        {
            var mttfd = _kernel.MttfdFromMttf(MttfOption.Value, Percent.FromNumber(RatioOfDangerousFailuresOption.Value)).ValueOr(0d);
            MttfdOption.Value = (long)mttfd;
            MttfdDisplayOption.SetValue(_resultFormatter.Duration(mttfd, 2));

            pfhd = _kernel.PfhdFromMttfdIso(mttfd, IsoArchitectureOption.SelectedValue.Value, Percent.FromNumber(DcOption.Value), CcfPointsOption.SelectedValue.Value, SubsystemOption.SelectedValue.Value, MttfdOfTestingChannelOption.SelectedValue.Value).ValueOr(Pfhd.None);
        }

        PfhdOption.Value = pfhd;
        PfhdDisplayOption.SetValue(pfhd.ToExponentialString(_cultureProvider.GetCurrentCulture()));

        SetLevelFromPfhd(pfhd, isIec);
    }

    /// <summary>
    /// MTTFd path: MTTFd is the user's input; IEC converts it to lambdaD, ISO uses it directly for
    /// PFHD.
    /// </summary>
    private void CalculateMttfd(bool isIec)
    {
        Pfhd pfhd;

        if (isIec)
        {
            var t1 = MaxServiceLifetimeT1Option.Value;
            var t2 = _kernel.T2(TestIntervalT2Option.Value);
            var lambdaD = _kernel.LambdaDFromMttfd(MttfdOption.Value).ValueOr(double.NaN);
            LambdaDOption.Value = lambdaD;
            LambdaDDisplayOption.SetValue(lambdaD);

            pfhd = _kernel.PfhdFromLambdaDIec(lambdaD, IecArchitectureOption.SelectedValue.Value, Percent.FromNumber(DcOption.Value), t1, t2, CcfFactorAsPercent(CcfFactorOption.SelectedValue.Value)).ValueOr(Pfhd.None);
        }
        else
        {
            var mttfd = MttfdOption.Value;
            MttfdOption.Value = mttfd;
            MttfdDisplayOption.SetValue(_resultFormatter.Duration(mttfd, 2));

            pfhd = _kernel.PfhdFromMttfdIso(mttfd, IsoArchitectureOption.SelectedValue.Value, Percent.FromNumber(DcOption.Value), CcfPointsOption.SelectedValue.Value, SubsystemOption.SelectedValue.Value, MttfdOfTestingChannelOption.SelectedValue.Value).ValueOr(Pfhd.None);
        }

        PfhdOption.Value = pfhd;
        PfhdDisplayOption.SetValue(pfhd.ToExponentialString(_cultureProvider.GetCurrentCulture()));

        SetLevelFromPfhd(pfhd, isIec);
    }

    /// <summary>
    /// Level path: the level is chosen by the user, so nothing is derived for it, and
    /// SetLevelFromPfhd is not called.
    /// </summary>
    private void CalculateResultLevel(bool isIec)
    {
        // SafeState or talneDor is not needed for level calculation
        PfhdDisplayOption.SetValue(PfhdOption.Value.ToExponentialString(_cultureProvider.GetCurrentCulture()));
        if (isIec)
        {
            // Under IEC the selected SIL sets LimitedSil and both SIL displays, and LambdaDOption
            // receives the PFHD's numeric value; the method then returns.
            LimitedSil = SilOption.SelectedValue.Value;
            SilDisplayOption.SetValue(LimitedSil);
            SilClDisplayOption.SetValue(SilOption.SelectedValue.Value);
            LambdaDOption.Value = PfhdOption.Value.Value;
            return;
        }
        

        // Under ISO the selected PL is shown and MTTFd is derived back from the stored PFHD.
        PlDisplayOption.SetValue(PlOption.SelectedValue.Value);
        var mttfd = _kernel.MttfdFromPfhd(PfhdOption.Value).ValueOr(double.NaN);

        // A failed conversion gives NaN, which is stored as 0 rather than cast.
        MttfdOption.Value = (long)(double.IsNaN(mttfd) ? 0 : mttfd);
    }

    /// <summary>
    /// Computes MTTFd from the current fault-rate input without touching any option or display; the
    /// Mttfd, Pl and any other case return the stored MTTFd.
    /// </summary>
    public double CalculateMttfd()
    {
        var calculationFaultrate = CalculationFaultRateOption.SelectedValue.Value;
        switch (calculationFaultrate)
        {
            case CalculationFaultrate.B10:
                var b10d = _kernel.B10D(B10Option.Value, Percent.FromNumber(RatioOfDangerousFailuresOption.Value)).ValueOr(B10D.None);
                // The selected test-interval unit is converted into the time span that Frequency
                // needs, and the amount is taken from the option.
                var testIntervalTimeSpan = FrequencyTimeSpanHelper.ConvertToTimeSpan(TestIntervalT2Option.SelectedTimeSpan.Value);
                var testIntervalFrequency = new Frequency(TestIntervalT2Option.Value.Amount, testIntervalTimeSpan);
                    
                var resultMttfdFromB10 = _kernel.MttfdFromB10D(b10d, testIntervalFrequency);
                // Both B10 cases read the result's Value directly instead of using a ValueOr
                // fallback like the other cases.
                return resultMttfdFromB10.Value;
            case CalculationFaultrate.B10D:
                var b10dD = new B10D(B10DOption.Value);
                var testIntervalTimeSpanD = FrequencyTimeSpanHelper
                    .ConvertToTimeSpan(TestIntervalT2Option.SelectedTimeSpan.Value);
                var testIntervalFrequencyD = new Frequency(TestIntervalT2Option.Value.Amount, testIntervalTimeSpanD);

                var resultMttfdFromB10D = _kernel.MttfdFromB10D(b10dD, testIntervalFrequencyD);
                return resultMttfdFromB10D.Value;
            case CalculationFaultrate.LambdaD:
                return _kernel.MttfdFromLambdaD(LambdaDOption.Value).ValueOr(0.0);
            case CalculationFaultrate.Mtbf:
                // Same two-step chain as the ISO branch of CalculateMtbf, with 0 as the fallback
                // at each step.
                var mttf = _kernel.MttfFromMtbf(MtbfOption.Value).ValueOr(0.0);
                return _kernel.MttfdFromMttf(mttf, Percent.FromNumber(RatioOfDangerousFailuresOption.Value)).ValueOr(0.0);
            case CalculationFaultrate.Mttf:
                return _kernel.MttfdFromMttf(MttfOption.Value, Percent.FromNumber(RatioOfDangerousFailuresOption.Value)).ValueOr(0.0);
            case CalculationFaultrate.Mttfd:
            case CalculationFaultrate.Pl:
            default:
                return MttfdOption.Value;
        }
    }

    /// <summary>
    /// Entry point: recalculates every derived value for the current dialog state and then updates
    /// the CCF points display.
    /// </summary>
    public void CalculateResultValues()
    {
        // Until all base options are filled nothing is recalculated, and earlier results stay in
        // the options.
        if (!Dialog.AllBaseOptionsFilled)
        {
            return;
        }
        // isIec picks the branch inside each calculation; isIecOrIso rejects any other standard,
        // leaving all values untouched.
        var isIec = NormOption.SelectedValue.Value == SafetyStandard.Iec62061;
        var isIecOrIso = NormOption.SelectedValue.Value is SafetyStandard.Iec62061 or SafetyStandard.Iso138491;
        if (!isIecOrIso)
        {
            return;
        }

        // There is no default branch: an unmatched fault rate skips the calculation, but the CCF
        // display below still runs.
        switch (CalculationFaultRateOption.SelectedValue.Value)
        {
            case CalculationFaultrate.B10:
                CalculateB10(isIec);
                break;
            case CalculationFaultrate.B10D:
                CalculateB10D(isIec);
                break;
            case CalculationFaultrate.LambdaD:
                CalculateLambdaD(isIec);
                break;
            case CalculationFaultrate.Mtbf:
                CalculateMtbf(isIec);
                break;
            case CalculationFaultrate.Mttf:
                CalculateMttf(isIec);
                break;
            case CalculationFaultrate.Mttfd:
                CalculateMttfd(isIec);
                break;
            case CalculationFaultrate.Pl:
            // Both the Pl and Sil selections go to the level path, which branches on the norm
            // itself.
            case CalculationFaultrate.Sil: 
                CalculateResultLevel(isIec);
                break;
        }

        // Under IEC, points estimated for the CCF factor win; otherwise, or when those are absent,
        // the CCF points option's estimate is shown, and with neither the display is reset.
        if (isIec && CcfFactorOption.EstimationSettings.Points.HasValue)
        {
            CcfPointsDisplayOption.SetValue(CcfFactorOption.EstimationSettings.Points.Value);
        }
        else if (CcfPointsOption.EstimationSettings.Points.HasValue)
        {
            CcfPointsDisplayOption.SetValue(CcfPointsOption.EstimationSettings.Points.Value);
        }
        else
        {
            CcfPointsDisplayOption.ResetValue();
        }
    }

    /// <summary>
    /// Maps the CCF factor choice to a fraction, e.g. Five gives 0.05 (5 %); None and any unlisted
    /// value give a NaN percent.
    /// </summary>
    private Percent CcfFactorAsPercent(CcfFactors factor)
    {
        return factor switch
        {
            CcfFactors.None => Percent.FromFactor(double.NaN),
            CcfFactors.One => Percent.FromFactor(0.01),
            CcfFactors.Two => Percent.FromFactor(0.02),
            CcfFactors.Five => Percent.FromFactor(0.05),
            CcfFactors.Ten => Percent.FromFactor(0.1),
            _ => Percent.FromFactor(double.NaN)
        };
    }

    #endregion

    /// <summary>
    /// Sets the final level from PFHD: a SIL limited by the SIL CL for IEC, a PL for ISO.
    /// </summary>
    private void SetLevelFromPfhd(Pfhd pfhd, bool isIec)
    {
        if (isIec)
        {
            // Hidden architectural constraints are passed as null rather than as the stale
            // selection.
            var architecturalConstraints = ArchitecturalConstraintsOption.IsVisible
                ? (ArchitecturalConstraints?)ArchitecturalConstraintsOption.SelectedValue.Value
                : null;
            // The SIL CL is computed from the architecture options, diagnostic coverage and
            // well-tried components, independent of PFHD, and falls back to
            // SafetyIntegrityLevel.None.
            var silClValue = _kernel.GetSafetyIntegrityLevel(architecturalConstraints, Percent.FromNumber(DcOption.Value), WellTriedComponentsOption.Value, IecArchitectureOption.SelectedValue.Value).ValueOr(SafetyIntegrityLevel.None);
            SilClDisplayOption.SetValue(silClValue);
            // The PFHD-based SIL is limited by the SIL CL; the outcome becomes LimitedSil, is
            // selected in SilOption and is shown.
            var silResult = _kernel.GetSafetyIntegrityLevel(pfhd, silClValue);
            LimitedSil = silResult.ValueOr(SafetyIntegrityLevel.None);
            SelectValue(SilOption, LimitedSil, SafetyIntegrityLevel.None);
            SilDisplayOption.SetValue(LimitedSil);
        }
        else
        {
            // ISO - read selected safe state (may be null)
            var safeState = SafeStateOption.IsVisible
                ? (SafeState?)SafeStateOption.SelectedValue.Value
                : null;
            // PL comes from PFHD and the safe state, which is null when its option is hidden;
            // failure yields PerformanceLevel.NotApplicable, which is then selected and shown.
            var pl = _kernel.GetPerformanceLevel(pfhd, safeState).ValueOr(PerformanceLevel.NotApplicable);
            SelectValue(PlOption, pl, PerformanceLevel.NotApplicable);
            PlDisplayOption.SetValue(pl);
        }
    }
}
