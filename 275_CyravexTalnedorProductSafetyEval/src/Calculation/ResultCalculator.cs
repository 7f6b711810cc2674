/*
 * Turns the inputs in a shared SafetyValues object into safety results for an ISO or IEC norm.
 * CalculateResultValues checks the basic choices, picks the branch from the norm, then dispatches
 * on which failure-rate quantity was supplied. Each path derives intermediate figures through
 * CalculationKernel and reaches a PFHd, and from it a performance level (ISO) or a limited SIL
 * (IEC). Every derived value is written back into SafetyValues and stored as culture-formatted
 * text in the string properties via ResultFormatter. CanCreate reads those stored results, so it
 * stays false until a calculation has set PfhdResult.
 */
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation.Fields;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation.Values;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;
using System;
using System.Linq;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation
{
    public class ResultCalculator
    {
        /// <summary>
        /// Shared with the caller and mutated: the Set...Result helpers and several calculation
        /// paths overwrite its fields with derived values.
        /// </summary>
        private readonly SafetyValues _values;
        private readonly ICultureProvider _cultureProvider;
        private readonly CalculationKernel _kernel;
        private readonly ResultFormatter _resultFormatter;

        public ResultCalculator(SafetyValues safetyValues, ICultureProvider cultureProvider)
        {
            _values = safetyValues;
            _cultureProvider = cultureProvider;
            _kernel = new CalculationKernel();
            _resultFormatter = new ResultFormatter(cultureProvider);
        }

        /// <summary>
        /// In the IEC branch this is the SIL that GetSafetyIntegrityLevel returns for the PFHd
        /// together with the architecture-based SIL shown in SilClResult. CalculateResultLevel
        /// copies the entered SIL instead.
        /// </summary>
        public SafetyIntegrityLevel LimitedSil { get; private set; }
        public string B10DResult { get; private set; }
        public string LambdaDResult { get; private set; }
        public string MttfdResult { get; private set; }
        public string PfhdResult { get; private set; }
        public string WearRelatedServiceLifeResult { get; private set; }
        public string SilResult { get; private set; }
        public string SilClResult { get; private set; }
        public string PlResult { get; private set; }

        /// <summary>
        /// Builds the T2 interval from the count and unit in _values. When the unit converts to
        /// TimeSpan.MaxValue, the count is replaced by NaN, so the Frequency carries no number.
        /// </summary>
        public Frequency TestIntervalT2()
        {
            TimeSpan intervalTimeSpan = FrequencyTimeSpanHelper.ConvertToTimeSpan(_values.T2Frequency);
            double intervalT2Value = (intervalTimeSpan == TimeSpan.MaxValue) ? double.NaN : _values.T2;
            return new Frequency(intervalT2Value, intervalTimeSpan);
        }

        private void CalculateB10(bool isIec)
        {
            // A failed B10D calculation falls back to B10D.None. Its Value is still cast and
            // written to _values.B10D, replacing any earlier entry.
            B10D b10d = _kernel.B10D(_values.B10, Percent.FromNumber(_values.RatioOfFailures)).ValueOr(
                B10D.None);
            SetB10DResult((long)b10d.Value);

            Pfhd pfhd;

            if (isIec)
            {
                double t1 = _values.T1;
                // The kernel's numeric form of the T2 interval, shared by the lambdaD and PFHd
                // calls below.
                double t2 = _kernel.T2(TestIntervalT2());

                // NaN on failure. SetLambdaDResult then stores NaN, and LambdaDResult becomes an
                // empty string because FormatResult returns "" for NaN.
                double lambdaD = _kernel.LambdaDFromB10(_values.B10, Percent.FromNumber(_values.RatioOfFailures), t2).ValueOr(double.NaN);
                SetLambdaDResult(lambdaD);

                // Any failure yields Pfhd.None, which still passes through SetPfhdResult and
                // SetLevelFromPfhd.
                pfhd = _kernel.PfhdFromLambdaDIec(lambdaD,
                    _values.ArchitectureIec, Percent.FromNumber(_values.Dc), t1, t2, CcfFactorAsPercent(_values.CcfFactor)).ValueOr(Pfhd.None);
            }
            else
            {
                // The ISO path goes via MTTFd instead of lambdaD, with 0 as the fallback.
                double mttfd = _kernel.MttfdFromB10D(b10d, TestIntervalT2()).ValueOr(0);
                SetMttfdResult(mttfd);

                pfhd = _kernel.PfhdFromMttfdIso(
                    mttfd,
                    _values.ArchitectureIso,
                    Percent.FromNumber(_values.Dc),
                    _values.CcfPoints,
                    _values.Subsystem,
                    _values.MttfdOfTestingChannel).ValueOr(Pfhd.None);
            }

            SetPfhdResult(pfhd);
            // Must follow SetB10DResult, because the service-life calculation reads the
            // _values.B10D that SetB10DResult just wrote.
            SetWearRelatedServiceLifeResult();
            SetLevelFromPfhd(pfhd, isIec);
        }

        private void CalculateB10D(bool isIec)
        {
            // B10D is entered directly here, so it is only echoed into B10DResult before the same
            // two branches as in CalculateB10 run.
            long valueB10d = _values.B10D;
            SetB10DResult(valueB10d);

            Pfhd pfhd;

            if (isIec)
            {
                double t1 = _values.T1;
                double t2 = _kernel.T2(TestIntervalT2());

                double lambdaD = _kernel.LambdaDFromB10D(new B10D(_values.B10D), t2).ValueOr(double.NaN);
                SetLambdaDResult(lambdaD);

                pfhd = _kernel.PfhdFromLambdaDIec(lambdaD,
                    _values.ArchitectureIec, Percent.FromNumber(_values.Dc), t1, t2, CcfFactorAsPercent(_values.CcfFactor)).ValueOr(Pfhd.None);
            }
            else
            {
                double mttfd = _kernel.MttfdFromB10D(new B10D(_values.B10D), TestIntervalT2()).ValueOr(0);
                SetMttfdResult(mttfd);

                pfhd = _kernel.PfhdFromMttfdIso(
                    mttfd,
                    _values.ArchitectureIso,
                    Percent.FromNumber(_values.Dc),
                    _values.CcfPoints,
                    _values.Subsystem,
                    _values.MttfdOfTestingChannel).ValueOr(Pfhd.None);
            }

            SetPfhdResult(pfhd);
            SetWearRelatedServiceLifeResult();
            SetLevelFromPfhd(pfhd, isIec);
        }

        /// <summary>
        /// LambdaD is given directly: the IEC branch uses it as is and the ISO branch converts it
        /// to MTTFd. Wear-related service life is computed only in the two B10 paths, not here or
        /// in the later ones.
        /// </summary>
        private void CalculateLambdaD(bool isIec)
        {
            Pfhd pfhd;

            if (isIec)
            {
                double t1 = _values.T1;
                double t2 = _kernel.T2(TestIntervalT2());
                double lambdaD = _values.LambdaD;
                SetLambdaDResult(lambdaD);

                pfhd = _kernel.PfhdFromLambdaDIec(lambdaD,
                    _values.ArchitectureIec, Percent.FromNumber(_values.Dc), t1, t2, CcfFactorAsPercent(_values.CcfFactor)).ValueOr(Pfhd.None);
            }
            else
            {
                double mttfd = _kernel.MttfdFromLambdaD(_values.LambdaD).ValueOr(0);
                SetMttfdResult(mttfd);

                pfhd = _kernel.PfhdFromMttfdIso(
                    mttfd,
                    _values.ArchitectureIso,
                    Percent.FromNumber(_values.Dc),
                    _values.CcfPoints,
                    _values.Subsystem,
                    _values.MttfdOfTestingChannel).ValueOr(Pfhd.None);
            }

            SetPfhdResult(pfhd);
            SetLevelFromPfhd(pfhd, isIec);
        }

        private void CalculateMtbf(bool isIec)
        {
            Pfhd pfhd;

            if (isIec)
            {
                double t1 = _values.T1;
                double t2 = _kernel.T2(TestIntervalT2());

                double lambdaD = _kernel.LambdaDFromMtbf(_values.Mtbf, Percent.FromNumber(_values.RatioOfFailures)).ValueOr(double.NaN);
                SetLambdaDResult(lambdaD);

                // DC enters the IEC PFHd only when RelevantFields lists it for the current
                // selection; otherwise 0 percent is passed.
                var dc = IsRelevantIec(CalculationField.Dc) ? Percent.FromNumber(_values.Dc) : Percent.Zero;

                pfhd = _kernel.PfhdFromLambdaDIec(lambdaD,
                    _values.ArchitectureIec, dc, t1, t2, CcfFactorAsPercent(_values.CcfFactor)).ValueOr(Pfhd.None);
            }
            else
            {
                // MTTF is derived from MTBF and written back to _values.Mttf truncated to a whole
                // number, e.g. 1234.9 becomes 1234. The untruncated value feeds the MTTFd step.
                double mttf = _kernel.MttfFromMtbf(_values.Mtbf).ValueOr(0);
                _values.Mttf = (long)mttf;

                double mttfd = _kernel.MttfdFromMttf(mttf, Percent.FromNumber(_values.RatioOfFailures)).ValueOr(0);
                SetMttfdResult(mttfd);

                pfhd = _kernel.PfhdFromMttfdIso(
                    mttfd,
                    _values.ArchitectureIso,
                    Percent.FromNumber(_values.Dc),
                    _values.CcfPoints,
                    _values.Subsystem,
                    _values.MttfdOfTestingChannel).ValueOr(Pfhd.None);
            }

            SetPfhdResult(pfhd);
            SetLevelFromPfhd(pfhd, isIec);
        }

        private void CalculateMttf(bool isIec)
        {
            Pfhd pfhd;

            if (isIec)
            {
                double t1 = _values.T1;
                double t2 = _kernel.T2(TestIntervalT2());

                double lambdaD = _kernel.LambdaDFromMttf(_values.Mttf, Percent.FromNumber(_values.RatioOfFailures)).ValueOr(double.NaN);
                SetLambdaDResult(lambdaD);

                pfhd = _kernel.PfhdFromLambdaDIec(lambdaD,
                    _values.ArchitectureIec, Percent.FromNumber(_values.Dc), t1, t2, CcfFactorAsPercent(_values.CcfFactor)).ValueOr(Pfhd.None);
            }
            else
            {
                double mttfd = _kernel.MttfdFromMttf(_values.Mttf, Percent.FromNumber(_values.RatioOfFailures)).ValueOr(0);
                SetMttfdResult(mttfd);

                pfhd = _kernel.PfhdFromMttfdIso(
                    mttfd,
                    _values.ArchitectureIso,
                    Percent.FromNumber(_values.Dc),
                    _values.CcfPoints,
                    _values.Subsystem,
                    _values.MttfdOfTestingChannel).ValueOr(Pfhd.None);
            }

            SetPfhdResult(pfhd);
            SetLevelFromPfhd(pfhd, isIec);
        }

        private void CalculateMttfd(bool isIec)
        {
            Pfhd pfhd;

            if (isIec)
            {
                double t1 = _values.T1;
                double t2 = _kernel.T2(TestIntervalT2());

                // Converts the entered MTTFd to lambdaD, giving NaN on failure.
                double lambdaD = _kernel.LambdaDFromMttfd(_values.Mttfd).ValueOr(double.NaN);
                SetLambdaDResult(lambdaD);

                pfhd = _kernel.PfhdFromLambdaDIec(lambdaD,
                    _values.ArchitectureIec, Percent.FromNumber(_values.Dc), t1, t2, CcfFactorAsPercent(_values.CcfFactor)).ValueOr(Pfhd.None);
            }
            else
            {
                double mttfd = _values.Mttfd;
                SetMttfdResult(mttfd);

                pfhd = _kernel.PfhdFromMttfdIso(
                    mttfd,
                    _values.ArchitectureIso,
                    Percent.FromNumber(_values.Dc),
                    _values.CcfPoints,
                    _values.Subsystem,
                    _values.MttfdOfTestingChannel).ValueOr(Pfhd.None);
            }

            SetPfhdResult(pfhd);
            SetLevelFromPfhd(pfhd, isIec);
        }

        /// <summary>
        /// Handles the case where the level itself was entered: the entered PFHd is kept and no
        /// failure-rate path runs.
        /// </summary>
        private void CalculateResultLevel(bool isIec)
        {
            var pfhd = _values.Pfhd;
            SetPfhdResult(pfhd);

            if (isIec)
            {
                // LimitedSil, SilResult and SilClResult all take the entered SIL unchanged, so no
                // PFHd check is applied here.
                LimitedSil = _values.Sil;
                var safetyIntegrity = LimitedSil;
                SilResult = safetyIntegrity.ToString();

                safetyIntegrity = _values.Sil;
                SilClResult = safetyIntegrity.ToString();
                _values.LambdaD = pfhd.Value;
            }
            else
            {
                PlResult = _values.Pl.ToString();
                // MTTFd is back-computed from the entered PFHd. A NaN result is stored as 0, and
                // any other result is truncated to a whole number.
                double mttfd = _kernel.MttfdFromPfhd(pfhd).ValueOr(double.NaN);
                _values.Mttfd = double.IsNaN(mttfd) ? 0 : (long)mttfd;
            }
        }

        /// <summary>
        /// Returns MTTFd for the current calculation kind without writing to _values or the result
        /// strings. Unlike TestIntervalT2, the two B10 cases build the T2 Frequency from _values.T2
        /// as entered, even when the unit converts to TimeSpan.MaxValue.
        /// </summary>
        public double CalculateMttfd()
        {
            switch (_values.Calculation)
            {
                case CalculationFaultrate.B10D:
                {
                    B10D b10d = new B10D(_values.B10D);
                    TimeSpan t2Timespan = FrequencyTimeSpanHelper.ConvertToTimeSpan(_values.T2Frequency);
                    Frequency t2Frequency = new Frequency(_values.T2, t2Timespan);
                    return _kernel.MttfdFromB10D(b10d, t2Frequency).Value;
                }
                case CalculationFaultrate.B10:
                {
                    B10D b10d = _kernel.B10D(_values.B10, Percent.FromNumber(_values.RatioOfFailures)).ValueOr(
                        B10D.None);
                    TimeSpan t2Timespan = FrequencyTimeSpanHelper.ConvertToTimeSpan(_values.T2Frequency);
                    Frequency t2Frequency = new Frequency(_values.T2, t2Timespan);
                    return _kernel.MttfdFromB10D(b10d, t2Frequency).Value;
                }
                case CalculationFaultrate.LambdaD:
                    return _kernel.MttfdFromLambdaD(_values.LambdaD).ValueOr(0);
                case CalculationFaultrate.Mtbf:
                {
                    double mttf = _kernel.MttfFromMtbf(_values.Mtbf).ValueOr(0);
                    return _kernel.MttfdFromMttf(mttf, Percent.FromNumber(_values.RatioOfFailures)).ValueOr(0);
                }
                case CalculationFaultrate.Mttf:
                    return _kernel.MttfdFromMttf(_values.Mttf, Percent.FromNumber(_values.RatioOfFailures)).ValueOr(0);
                // Any other kind, Mttfd included, returns the stored _values.Mttfd, which earlier
                // calculations may have overwritten.
                default:
                    return _values.Mttfd;
            }
        }

        public void CalculateResultValues()
        {
            // Nothing is computed and no result string changes until the norm, calculation kind,
            // subsystem and, where needed, the norm's architecture are set.
            if (!AllBaseOptionsFilled())
                return;

            // Only these two norms produce results; any other norm leaves all outputs untouched.
            if (_values.Norm != SafetyStandard.Iso138491 &&
                _values.Norm != SafetyStandard.Iec62061)
                return;

            // After the check above, false means the ISO norm.
            bool isIec = _values.Norm == SafetyStandard.Iec62061;

            switch (_values.Calculation)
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
                // Both kinds go to CalculateResultLevel, which branches on the norm, not on which
                // of the two kinds was chosen.
                case CalculationFaultrate.Pl:
                case CalculationFaultrate.Sil:
                    CalculateResultLevel(isIec);
                    break;
            }
        }

        /// <summary>
        /// Maps the CCF choice to a factor, e.g. Five gives 0.05 (5 percent). None and any unlisted
        /// value give a NaN factor, which is passed on to the kernel as is.
        /// </summary>
        private Percent CcfFactorAsPercent(CcfFactors factor) => factor switch {
            CcfFactors.None => Percent.FromFactor(double.NaN),
            CcfFactors.One => Percent.FromFactor(0.01),
            CcfFactors.Two => Percent.FromFactor(0.02),
            CcfFactors.Five => Percent.FromFactor(0.05),
            CcfFactors.Ten => Percent.FromFactor(0.10),
            _ => Percent.FromFactor(double.NaN)
        };

        /// <summary>
        /// Turns a PFHd into the final level and stores it both in _values and in the result
        /// strings. Pfhd.None from a failed calculation still goes through this step.
        /// </summary>
        private void SetLevelFromPfhd(Pfhd pfhd, bool isIec)
        {
            if (isIec)
            {
                // Architectural constraints are passed only when RelevantFields lists them for the
                // current selection; otherwise null is passed.
                var architecturalCons = IsRelevantIec(CalculationField.ArchitecturalConstraints)
                    ? _values.ArchitecturalConstraints
                    : (ArchitecturalConstraints?)null;

                // First a SIL is taken from the constraints, DC, well-tried components and
                // architecture, independent of PFHd. It is shown as SilClResult and then passed
                // with the PFHd to the second GetSafetyIntegrityLevel overload.
                SafetyIntegrityLevel possibleSil = _kernel.GetSafetyIntegrityLevel(architecturalCons, Percent.FromNumber(_values.Dc), _values.WellTriedComponents, _values.ArchitectureIec).ValueOr(
                    SafetyIntegrityLevel.None);
                SilClResult = possibleSil.ToString();

                Result<SafetyIntegrityLevel> possibleLimitedSil = _kernel.GetSafetyIntegrityLevel(pfhd, possibleSil);
                LimitedSil = possibleLimitedSil.ValueOr(SafetyIntegrityLevel.None);
                _values.Sil = LimitedSil;
                SilResult = LimitedSil.ToString();
            }
            else
            {
                // The safe state via the testing channel is passed only when RelevantFields lists
                // it; otherwise null is passed.
                var safeStateViaTestingChannel = IsRelevantIso(CalculationField.SafeStateViaTestingChannel)
                    ? _values.SafeStateViaTestingChannel
                    : (SafeState?)null;

                PerformanceLevel performanceLevel =
                    _kernel.GetPerformanceLevel(pfhd, safeStateViaTestingChannel).ValueOr(PerformanceLevel.None);

                _values.Pl = performanceLevel;
                PlResult = performanceLevel.ToString();
            }
        }

        /// <summary>
        /// True only when three things hold. The base choices are set. A T2 unit is chosen wherever
        /// the T2 field is relevant for either norm. A PFHd and the norm's level have been stored
        /// by a prior calculation.
        /// </summary>
        public bool CanCreate() =>
            _values.Norm != SafetyStandard.None &&
            _values.Calculation != CalculationFaultrate.None &&
            _values.Subsystem != SubsystemType.None &&
            !((IsRelevantIec(CalculationField.TestIntervallT2Channel1) ||
               IsRelevantIso(CalculationField.TestIntervallT2Channel1)) &&
              _values.T2Frequency == FrequencyTimeSpan.None) &&
            IsPfhDAndSilOrPlCalculated() &&
            AllBaseOptionsFilled();

        /// <summary>
        /// PfhdResult is null until SetPfhdResult runs, so this fails before the first calculation.
        /// A norm other than the two listed needs only the PFHd text.
        /// </summary>
        private bool IsPfhDAndSilOrPlCalculated()
        {
            if (string.IsNullOrWhiteSpace(PfhdResult))
                return false;

            switch (_values.Norm)
            {
                case SafetyStandard.Iec62061:
                    if (_values.Sil == SafetyIntegrityLevel.None)
                        return false;
                    break;
                case SafetyStandard.Iso138491:
                    if (_values.Pl == PerformanceLevel.None)
                        return false;
                    break;
            }

            return true;
        }

        /// <summary>
        /// The architecture may stay unset only when the level itself is entered: Pl for the ISO
        /// norm, Sil for the IEC norm. For example, ISO with Pl and no architecture passes, while
        /// ISO with Mttfd and no architecture fails.
        /// </summary>
        private bool AllBaseOptionsFilled()
        {
            if (_values.Norm == SafetyStandard.None ||
                _values.Calculation == CalculationFaultrate.None ||
                _values.Subsystem == SubsystemType.None)
                return false;

            if (_values.Norm == SafetyStandard.Iso138491 &&
                _values.ArchitectureIso == ArchitectureIso.None &&
                _values.Calculation != CalculationFaultrate.Pl)
                return false;

            if (_values.Norm == SafetyStandard.Iec62061 &&
                _values.ArchitectureIec == ArchitectureIec.None &&
                _values.Calculation != CalculationFaultrate.Sil)
                return false;

            return true;
        }

        /// <summary>
        /// True when RelevantFields lists the field for the current IEC selection; DC is passed
        /// cast to int.
        /// </summary>
        private bool IsRelevantIec(CalculationField fieldType) =>
            RelevantFields.For(
                _values.Subsystem,
                _values.Calculation,
                _values.ArchitectureIec,
                (int)_values.Dc,
                _values.Sil).FirstOrDefault(f1 => f1.Field == fieldType) != null;

        private bool IsRelevantIso(CalculationField fieldType) =>
            RelevantFields.For(
                _values.Subsystem,
                _values.Calculation,
                _values.ArchitectureIso,
                _values.Pl).FirstOrDefault(f1 => f1.Field == fieldType) != null;

        /// <summary>
        /// Stores MTTFd truncated to a whole number but formats the untruncated value. For example,
        /// 12.345 is stored as 12 and shown as 12.34, because Duration floors to two places.
        /// </summary>
        private void SetMttfdResult(double value)
        {
            _values.Mttfd = (long)value;
            MttfdResult = _resultFormatter.Duration(value, 2);
        }

        /// <summary>
        /// NaN is stored as is and shown as an empty string.
        /// </summary>
        private void SetLambdaDResult(double value)
        {
            _values.LambdaD = value;
            LambdaDResult = _resultFormatter.FormatResult(value);
        }

        private void SetB10DResult(long value)
        {
            _values.B10D = value;
            B10DResult = _resultFormatter.FormatResult(value);
        }

        /// <summary>
        /// The text is fixed in the culture current at calculation time, like the other result
        /// strings, so a culture change shows only after recalculating.
        /// </summary>
        private void SetPfhdResult(Pfhd pfhd)
        {
            _values.Pfhd = pfhd;
            PfhdResult = pfhd.ToExponentialString(_cultureProvider.GetCurrentCulture());
        }

        /// <summary>
        /// Uses _values.B10D and the T2 interval. A failed calculation is shown as zero to two
        /// places.
        /// </summary>
        private void SetWearRelatedServiceLifeResult()
        {
            double wearRelatedServiceLife = _kernel.WearRelatedServiceLifeFromB10d(new B10D(_values.B10D), TestIntervalT2()).ValueOr(0);
            WearRelatedServiceLifeResult = _resultFormatter.Duration(wearRelatedServiceLife, 2);
        }
    }
}
