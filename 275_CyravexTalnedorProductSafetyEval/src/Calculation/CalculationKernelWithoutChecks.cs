using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation.Fields;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation.Values;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation;

/// <summary>
/// This kernel contains all calculation methods. It is called within <see cref="CalculationKernel_In"/> after all inputs are checked.
/// </summary>
/// <seealso cref="CalculationKernel_In"/>
internal class CalculationKernelWithoutChecks
{
    private static readonly Pfhd TenToMinus8 = new(1e-8);
    private static readonly Pfhd TenToMinus7 = new(1e-7);
    private static readonly Pfhd TenToMinus6 = new(1e-6);
    /// <summary>
    /// This is the boundary between PL b and PL c. The PL scale is not purely decadic here, unlike
    /// the SIL scale.
    /// </summary>
    private static readonly Pfhd ThreeTimesTenToMinus6 = 3 * TenToMinus6;
    private static readonly Pfhd TenToMinus5 = new(1e-5);
    private static readonly Pfhd TenToMinus4 = new(1e-4);
    /// <summary>
    /// This tolerance is used to treat near-zero factors as zero, for example an rdf that should be
    /// 0 but carries floating-point residue.
    /// </summary>
    internal const double DoubleRoundingTolerance = 1e-13;


    /// <summary>
    ///     Calculation of the maximum possible performance level based on safe state via testing channel.
    /// </summary>
    /// <param name="performanceLevel">The calculation performance level.</param>
    /// <param name="safeStateViaTestingChannel">Indicates whether safe state behavior via testing channel is supported or not.</param>
    /// <returns>The maximum allowed performance level based on safe state via testing channel.</returns>
    public PerformanceLevel MaxPlSafeState(PerformanceLevel performanceLevel, SafeState? safeStateViaTestingChannel)
    {
        // Without safe state information, no limit is applied.
        if (safeStateViaTestingChannel == null)
        {
            return performanceLevel;
        }

        // Only PL d is reduced, down to PL c. All other levels, including PL e, pass through
        // unchanged.
        if (performanceLevel == PerformanceLevel.PlD && safeStateViaTestingChannel == SafeState.No)
        {
            return PerformanceLevel.PlC;
        }

        return performanceLevel;
    }

    /// <summary>
    ///     Calculation of the maximum possible safety integrity level based on the architectural constraints of ISO 13849.
    /// </summary>
    /// <param name="sil">Safety Integrity Level calculated so far.</param>
    /// <param name="architecturalConstraints">Architectural constraints.</param>
    /// <returns>The maximum allowed safety integrity level.</returns>
    private SafetyIntegrityLevel MaxSilArchitecturalConstraints(SafetyIntegrityLevel sil, ArchitecturalConstraints? architecturalConstraints)
    {
        if (architecturalConstraints == null)
        {
            return sil;
        }

        switch (architecturalConstraints.Value)
        {
            case ArchitecturalConstraints.EmergencyStop:
            case ArchitecturalConstraints.PositionSwitch:
                // Emergency stops (contacts with positive drive) and position switches are capped at SIL 2. Lower
                // SILs pass through unchanged. The comparison relies on the enum order.
                if (sil > SafetyIntegrityLevel.Sil2)
                {
                    return SafetyIntegrityLevel.Sil2;
                }

                break;
        }

        return sil;
    }

    /// <summary>
    ///     Calculate the PL. Difference: This function constraints the PL based on the safe state via testing channel info.
    /// </summary>
    /// <param name="pfhd">The calculated PFH with MTTFD.</param>
    /// <param name="safeState">Indicates, if safe state via testing channel is supported.</param>
    /// <returns>The PL. See <see cref="PerformanceLevel" /> for available values.</returns>
    public PerformanceLevel GetPerformanceLevel(Pfhd pfhd, SafeState? safeState)
    {
        var pl = GetPerformanceLevel(pfhd);
        return MaxPlSafeState(pl, safeState);
    }


    /// <summary>
    ///     Calculates the PL by a given PFH.
    /// </summary>
    /// <param name="pfhd">The calculated PFH with MTTFD.</param>
    /// <returns>The PL. See <see cref="PerformanceLevel" /> for available values.</returns>
    public PerformanceLevel GetPerformanceLevel(Pfhd pfhd)
    {
        // The checks run from the strictest threshold upwards, and each bound is exclusive. The
        // order matters: reordering them would return a worse level for good values.
        if (pfhd < TenToMinus7)
        {
            return PerformanceLevel.PlE;
        }

        if (pfhd < TenToMinus6)
        {
            return PerformanceLevel.PlD;
        }

        if (pfhd < ThreeTimesTenToMinus6)
        {
            return PerformanceLevel.PlC;
        }

        if (pfhd < TenToMinus5)
        {
            return PerformanceLevel.PlB;
        }

        if (pfhd < TenToMinus4)
        {
            return PerformanceLevel.PlA;
        }

        //above, this point you would need to use the quantitative analysis (ISO26262 Part 6)
        return PerformanceLevel.None;
    }

    /// <summary>
    ///     Calculates the relative progress towards the next PL.
    /// </summary>
    /// <param name="pfhd">The calculated PFH.</param>
    /// <returns>PL progress between 0.0 and 1.0. A value of 1.0 indicates the final level.</returns>
    public double GetPerformanceLevelProgress(Pfhd pfhd)
    {
        // Anything below 1e-8 counts as fully achieved. Values between 1e-8 and 1e-7 are already
        // PL e, but they still report progress towards 1e-8.
        if (pfhd < TenToMinus8)
        {
            // E is final level.
            return 1.0;
        }

        // The bound is inclusive here, matching GetPerformanceLevel, which returns None for a PFHd
        // of 1e-4 or more.
        if (pfhd >= TenToMinus4)
        {
            // At least A is required.
            return 0.0;
        }

        double lowLevel = 0;
        double higherLevel = 0;
        var value = PfhdMath.Log10(pfhd);

        // Each band runs from the next better threshold up to the current one. The early returns
        // guarantee that exactly one branch matches, so lowLevel and higherLevel never stay 0 when
        // the division runs.
        if (pfhd < TenToMinus7)
        {
            lowLevel = PfhdMath.Log10(TenToMinus8);
            higherLevel = PfhdMath.Log10(TenToMinus7);
        }
        else if (pfhd < TenToMinus6)
        {
            lowLevel = PfhdMath.Log10(TenToMinus7);
            higherLevel = PfhdMath.Log10(TenToMinus6);
        }
        else if (pfhd < ThreeTimesTenToMinus6)
        {
            // The PL c band is narrower than a decade, so the same relative position gives a
            // smaller log distance. For example, 2e-6 gives (log 2e-6 - log 3e-6) / (log 1e-6 -
            // log 3e-6), which is about 0.37.
            lowLevel = PfhdMath.Log10(TenToMinus6);
            higherLevel = PfhdMath.Log10(ThreeTimesTenToMinus6);
        }
        else if (pfhd < TenToMinus5)
        {
            lowLevel = PfhdMath.Log10(ThreeTimesTenToMinus6);
            higherLevel = PfhdMath.Log10(TenToMinus5);
        }
        else if (pfhd < TenToMinus4)
        {
            lowLevel = PfhdMath.Log10(TenToMinus5);
            higherLevel = PfhdMath.Log10(TenToMinus4);
        }

        // Linear interpolation on the log scale, where the better (smaller) bound maps to 1 and
        // the worse bound to 0. For example, a PFHd of about 3.16e-7 has log -6.5 in the band -7
        // to -6, so the progress is (-6.5 + 6) / (-7 + 6) = 0.5.
        double actualProgress = (value - higherLevel) / (lowLevel - higherLevel);
        return actualProgress;
    }

    /// <summary>
    ///     Calculate the SIL by DC avg and ArchitecturalConstraints.
    /// </summary>
    /// <param name="architecturalConstraints">Indicates, if architectural constraints are applicable.</param>
    /// <param name="dc">The diagnostic capability.</param>
    /// <param name="wellTriedComponents">Indicates, if the components are 'well tried'.</param>
    /// <param name="architecture">The architecture of the channel.</param>
    /// <returns>The SIL. See <see cref="SafetyIntegrityLevel" /> for available values.</returns>
    public SafetyIntegrityLevel GetSafetyIntegrityLevel(ArchitecturalConstraints? architecturalConstraints, Percent dc, bool wellTriedComponents, ArchitectureIec architecture)
    {
        // The structural limit is applied first, and then the component-specific cap. The result
        // is the lower of both.
        var sil = MaxSilStructuralLimitation(architecture, dc, wellTriedComponents);
        return MaxSilArchitecturalConstraints(sil, architecturalConstraints);
    }

    /// <summary>
    ///     Calculates the SIL by a given PFH.
    /// </summary>
    /// <param name="pfhd">The calculated PFH with MTTFD.</param>
    /// <returns>The SIL. See <see cref="SafetyIntegrityLevel" /> for available values.</returns>
    public SafetyIntegrityLevel GetSafetyIntegrityLevel(Pfhd pfhd)
    {
        // The SIL bands share the decade limits of PL e and PL d, but SIL 1 reaches all the way to
        // 1e-5.
        if (pfhd < TenToMinus7)
        {
            return SafetyIntegrityLevel.Sil3;
        }

        if (pfhd < TenToMinus6)
        {
            return SafetyIntegrityLevel.Sil2;
        }

        if (pfhd < TenToMinus5)
        {
            return SafetyIntegrityLevel.Sil1;
        }

        return SafetyIntegrityLevel.None;
    }

    /// <summary>
    /// Calculates the SIL by a given PFH and taking the target SIL/SIL-capacity CL into account.
    /// </summary>
    /// <param name="pfhd">The calculated PFH with MTTFD.</param>
    /// <param name="silCl">SIL capacity.</param>
    /// <returns>The SIL. See <see cref="SafetyIntegrityLevel" /> for available values.</returns>
    public SafetyIntegrityLevel GetSafetyIntegrityLevel(Pfhd pfhd, SafetyIntegrityLevel silCl)
    {
        // The integer minimum requires the SafetyIntegrityLevel enum to be ordered so that higher
        // levels have higher values. The result is never better than the SIL capability passed in.
        return (SafetyIntegrityLevel)Math.Min((int)GetSafetyIntegrityLevel(pfhd), (int)silCl);
    }

    /// <summary>
    ///     Calculates the relative progress towards the next SIL.
    /// </summary>
    /// <param name="pfhd">The calculated PFH.</param>
    /// <returns>SIL progress between 0.0 and 1.0. A value of 1.0 indicates the final level.</returns>
    public double GetSafetyIntegrityLevelProgress(Pfhd pfhd)
    {
        if (pfhd < TenToMinus8)
        {
            // SIL 3 is final level.
            return 1.0;
        }

        // Matches GetSafetyIntegrityLevel(Pfhd), which returns None from 1e-5 upwards.
        if (pfhd >= TenToMinus5)
        {
            // At least SIL 1 is required.
            return 0.0;
        }

        double lowLevel = 0;
        double higherLevel = 0;
        var value = PfhdMath.Log10(pfhd);

        if (pfhd < TenToMinus7)
        {
            lowLevel = PfhdMath.Log10(TenToMinus8);
            higherLevel = PfhdMath.Log10(TenToMinus7);
        }
        else if (pfhd < TenToMinus6)
        {
            lowLevel = PfhdMath.Log10(TenToMinus7);
            higherLevel = PfhdMath.Log10(TenToMinus6);
        }
        else if (pfhd < TenToMinus5)
        {
            lowLevel = PfhdMath.Log10(TenToMinus6);
            higherLevel = PfhdMath.Log10(TenToMinus5);
        }

        // Same log-scale interpolation as the PL progress, over the SIL bands 1e-8, 1e-7, 1e-6 and
        // 1e-5. For example, 5e-6 gives (-5.30 + 5) / (-6 + 5), which is about 0.30.
        double actualProgress = (value - higherLevel) / (lowLevel - higherLevel);
        return actualProgress;
    }


    #region Calculation helpers

    /// <summary>
    ///     Uses R<script type="math/tex">_{dF}=\frac{n_{op}}{n_{90}}</script> and
    ///     B<script type="math/tex">_{10d}=n_{90}\cdot 10</script>.
    /// </summary>
    /// <param name="b10">b10.</param>
    /// <param name="rdf">Proportion of the demands causing wear of the component.</param>
    /// <returns>
    ///     b10d. If rdf is zero, twice the given b10 is returned.
    /// </returns>
    public B10D B10D(double b10, Percent rdf)
    {
        // A factor below the rounding tolerance is treated as zero, which avoids dividing by zero
        // or by tiny residues. In that case 2 * b10 is used. For example, b10 1e6 with rdf 50 %
        // gives 2e6, and with rdf 0 % it also gives 2e6.
        double factor = rdf.AsFactor();

        if (Math.Abs(factor) < DoubleRoundingTolerance)
        {
            return new B10D(b10 * 2);
        }

        return new B10D(b10 / factor);
    }
    
    /// <summary>
    ///     Returns DCavg from a given DC. No additional calculation defined yet.
    /// </summary>
    /// <param name="dc">DC</param>
    /// <returns>DCavg</returns>
    public DcAvg DcAvgFromDc(Percent dc)
    {
        return DcAvgFromDcs([dc], [1]);
    }


    public DcAvg DcAvgFromDcs(Percent[] dcs, double[] mttfds)
    {
        Percent dc;
        // A single DC is taken as it is. Otherwise the DCs are averaged, weighted by their MTTFd
        // values.
        if (dcs.Length == 1)
        {
            dc = dcs.First();
        }
        else
        {
            dc = DcFromDcsIso(dcs, mttfds);
        }

        // The classes are None below 60 %, Low from 60 %, Medium from 90 % and High from 99 %. The
        // lower bounds are inclusive.
        if (dc.AsFactor() < 0.6)
        {
            return DcAvg.None;
        }

        if (dc.AsFactor() < 0.9)
        {
            return DcAvg.Low;
        }

        if (dc.AsFactor() < 0.99)
        {
            return DcAvg.Medium;
        }

        return DcAvg.High;
    }

    public Percent DcFromDcsIec(Percent[] dcs)
    {
        // The IEC variant takes the worst DC, not a weighted mean. An empty array throws in Min.
        return Percent.FromFactor(dcs.Min(dc => dc.AsFactor()));
    }

    public Percent DcFromDcsIso(Percent[] dcs, double[] mttfds)
    {
        // Each DC is weighted by 1/MTTFd, so less reliable parts count more. For example, DC 90 %
        // at MTTFd 10 and DC 99 % at MTTFd 30 give (0.09 + 0.033) / (0.1 + 0.0333), which is about
        // 92.3 %. The two arrays are expected to have the same length, and an MTTFd of 0 makes its
        // weight infinite.
        return Percent.FromFactor(dcs.Zip(mttfds, (dc, mttfd) => (dc, mttfd))
                                     .Sum(t => t.dc.AsFactor() / t.mttfd) / mttfds.Sum(m => 1 / m));
    }

    /// <summary>
    /// Calculates DC from lambda.
    /// </summary>
    /// <param name="lambdaDs">Lambda DS of each channel</param>
    /// <param name="lambdaDds">Lambda DD of each channel</param>
    /// <returns>DC</returns>
    public double DcFromLambda(double[] lambdaDs, double[] lambdaDds)
    {
        // This is the ratio of the summed detected share to the summed total, not a mean of ratios
        // per channel.
        return lambdaDds.Sum() / lambdaDs.Sum();
    }

    /// <summary>
    /// Calculates PFHd from MTTFd by a lookup the lookup tables of ISO 13849-1:2015, Table K.4, .5, .6 and .7.
    /// Entries that do not fulfill mttfd >= 3 are ignored.
    /// </summary>
    /// <param name="category">Category according to ISO 13849-1.</param>
    /// <param name="dc">Diagnostic capability in percent.</param>
    /// <param name="mttfd">Mean time to dangerous failure in years.</param>
    /// <param name="ccfPoints">Common cause failure points.</param>
    /// <param name="subsystem">Subsystem type.</param>
    /// <param name="testingChannelMttfd">Minimum estimated vaule of testing channel mttfd.</param>
    /// <returns>PFHd according to table.</returns>
    public Pfhd PfhdFromMttfdIso(ArchitectureIso category, Percent dc, double mttfd, CcfPoints ccfPoints, SubsystemType subsystem, TestingChannelMttfd testingChannelMttfd)
    {
        // Categories 2 to 4 for detection or reaction subsystems give a value only when at least
        // 65 common cause failure points are reached. Otherwise None is returned and no table
        // lookup happens.
        if (subsystem is SubsystemType.Detection or SubsystemType.Reaction &&
            category is ArchitectureIso.Cat2 or ArchitectureIso.Cat3 or ArchitectureIso.Cat4 &&
            ccfPoints != CcfPoints.GreaterOrEqual65)
        {
            // In this case we do not calculate and need to display examples instead
            return Pfhd.None;
        }

        // Category 2 reaction subsystems also need a testing channel MTTFd of at least 50.
        if (subsystem is SubsystemType.Reaction && category is ArchitectureIso.Cat2 && testingChannelMttfd != TestingChannelMttfd.GreaterOrEqual50)
        {
            return Pfhd.None;
        }

        // The DC is turned into a DCavg class first, because the tables are indexed by category
        // and DCavg class, not by the raw DC.
        var dcAvg = DcAvgFromDc(dc);

        // These cannot be found in the tables, but they have to explicitly be checked. Otherwise, we would also accept some more mttfds, because of
        // rounding operations.
        if (!IsoPfhdLookUp.IsValidCombination(category, dcAvg))
        {
            return Pfhd.None;
        }

        var pfhdDictionary = IsoPfhdLookUp.FindLookupColumn(category, dcAvg);

        // An exact key match is the normal path, because the inputs are normalised to table rows
        // before they get here. The double key must equal the row value exactly.
        if (pfhdDictionary.ContainsKey(mttfd)) // Query using row == query
        {
            return pfhdDictionary[mttfd];
        }

        // This won't happen in our application, since we always normalize the user input
        var lowerRow = 0.0;
        var upperRow = double.PositiveInfinity;
        foreach (var row in pfhdDictionary.Keys)
        {
            if (row < mttfd && row > lowerRow)
            {
                lowerRow = row;
            }

            if (row > mttfd && row < upperRow)
            {
                upperRow = row;
            }
        }

        // Check if lower is 0.
        if (lowerRow < double.Epsilon)
        {
            return Pfhd.None;
        }
        else if (double.IsPositiveInfinity(upperRow))
        {
            return pfhdDictionary[lowerRow];
        }
        else
        {
            // The position of mttfd between the two rows, from 0 to 1, is used for linear
            // interpolation of the PFHd. For example, mttfd 15 between rows 10 and 20 gives 0.5,
            // the midpoint of the two table values.
            var factorRow = (mttfd - lowerRow) / (upperRow - lowerRow);

            // This is not as specified in ISO:13849; rather than interpolation, Excel uses an index2-calculation with
            // MAX(MIN([Input]-[Indexvalue];0);1)
            var resultPfhd = pfhdDictionary[lowerRow] + factorRow * (pfhdDictionary[upperRow] - pfhdDictionary[lowerRow]);
            return resultPfhd;
        }
    }

    /// <summary>
    ///     Calculate LambdaDD with <script type="math/tex">\lambda_{dd} = \lambda_{d} DC</script>.
    /// </summary>
    /// <param name="lambdaD">lambdaD with lambdaS = 1.0 - DC</param>
    /// <param name="dc">Diagnostic capability</param>
    /// <returns>lambdaDD</returns>
    public double LambdaDD(double lambdaD, Percent dc)
    {
        return lambdaD * dc.AsFactor();
    }

    /// <summary>
    ///     Calculates Lambda D. <script type="math/tex">\lambda_d = \lambda_(d_1) + \lambda_(d_1) + ...</script>
    /// </summary>
    /// <param name="lambdaDs">lambdaD per channel</param>
    /// <returns>
    ///     lambdaD of the whole channel. NaN values are ignored. If the sum is not positive, NaN is returned.
    /// </returns>
    public double LambdaDFromLambdaDs(double[] lambdaDs)
    {
        // NaN entries are skipped, so an unknown channel does not poison the sum. An empty array,
        // or a sum of zero or less, returns NaN.
        double lambda = lambdaDs.Where(x => !double.IsNaN(x)).Sum();

        if (!(lambda > 0))
        {
            return double.NaN;
        }

        return lambda;
    }

    /// <summary>
    ///     Calculate LambdaD from <script type="math/tex">\lambda_d = 0.1 t^2/B10_d</script>.
    /// </summary>
    /// <param name="b10d">Characteristic value in switching cycles</param>
    /// <param name="t2">Mean time to testing.</param>
    /// <returns>lambdaD</returns>
    public double LambdaDFromB10D(B10D b10d, double t2)
    {
        // The result scales linearly with t2 and inversely with B10d. A B10d of 0 gives infinity.
        return 0.1 * t2 / b10d.Value;
    }

    /// <summary>
    ///     Calculates LambdaD from <calculateFrom=""B10d"" to=""lambdaD""/>. Uses <seealso cref="B10D" /> and
    ///     <seealso cref="LambdaDFromB10D" />.
    /// </summary>
    /// <param name="b10">Characteristic value in switching cycles</param>
    /// <param name="rdf">Proportion of the demands causing wear of the component.</param>
    /// <param name="t2">Mean time to testing.</param>
    /// <returns>lambdaD</returns>
    public double LambdaDFromB10(double b10, Percent rdf, double t2)
    {
        var b10d = B10D(b10, rdf);
        return LambdaDFromB10D(b10d, t2);
    }

    /// <summary>
    ///     Calculates LambdaD from <calculateFrom="MTBF" to="LambdaD" />. Uses <seealso cref="MttfFromMtbf" /> and
    ///     <seealso cref="LambdaDFromMttf" />.
    /// </summary>
    /// <param name="mtbf">Mean time between failures.</param>
    /// <param name="rdf">Proportion of the demands causing wear of the component.</param>
    /// <returns>lambdaD</returns>
    public double LambdaDFromMtbf(double mtbf, Percent rdf)
    {
        var mttf = MttfFromMtbf(mtbf);
        return LambdaDFromMttf(mttf, rdf);
    }

	/// <summary>	
	///     Transforms lambdaD from the frequency unit [years^-1 channel^-1] to failures per hour: <script type="math/tex">\lambda_d [years^{-1} channel^{-1}] = 24 years^(-1) channel^(-1) * mttf channel [hours]</script>.
	///     Even though it is recommended to use either unit (years^-1, h^-1) interchangably, the intervals for first/second/third leg are given in the wrong units.	///     	
	/// </summary>	
	/// <param name="mttfd">mttfd value caclculated by charachteristic values.</param>	
	/// <returns>lambdaD</returns>	
	public double LambdaDFromMttfd(double mttfd) => 1 / (mttfd * 24 * 365);

	/// <summary>
	///     Calculates LambdaD from <calculateFrom="MTTF" to="LambdaD" />
	/// </summary>
	/// <param name="mttf">Mean time to failures.</param>
	/// <param name="rdf">Proportion of the demands causing wear of the component.</param>
	/// <returns>lambdaD</returns>
	public double LambdaDFromMttf(double mttf, Percent rdf)
    {
        var mttfd = MttfdFromMttf(mttf, rdf);
        return LambdaDFromMttfd(mttfd);
    }

    /// <summary>
    ///     Calculates the maximum SIL allowed by the structural limitation, based on hardware fault tolerance and DC.
    /// </summary>
    /// <param name="architecture">Architectural class.</param>
    /// <param name="dc">Diagnostic capability</param>
    /// <param name="wellTriedComponents">Indicates, if the components are 'well tried'.</param>
    /// <returns>The maximum allowed SIL.</returns>
    public SafetyIntegrityLevel MaxSilStructuralLimitation(ArchitectureIec architecture, Percent dc, bool wellTriedComponents)
    {
        // Every architecture except OneChannel counts as hardware fault tolerance 1, so the hft
        // value is only ever Hft0 or Hft1.
        var hft = architecture == ArchitectureIec.OneChannel ? Hft.Hft0 : Hft.Hft1;

        // With DC below 60 %, a single channel reaches SIL 1 only with well-tried components, and
        // a redundant channel reaches SIL 1.
        if (dc.AsFactor() < 0.6)
        {
            if (hft == Hft.Hft0)
            {
                return wellTriedComponents ? SafetyIntegrityLevel.Sil1 : SafetyIntegrityLevel.None;
            }

            return hft == Hft.Hft2 ? SafetyIntegrityLevel.Sil2 : SafetyIntegrityLevel.Sil1;
        }

        // DC from 60 % up to below 90 % gives SIL 1 for a single channel and SIL 2 for a redundant
        // one.
        if (dc.AsFactor() < 0.9)
        {
            if (hft == Hft.Hft2)
            {
                return SafetyIntegrityLevel.Sil3;
            }

            return hft == Hft.Hft0 ? SafetyIntegrityLevel.Sil1 : SafetyIntegrityLevel.Sil2;
        }

        // DC from 90 % up to below 99 % gives SIL 2 for a single channel and SIL 3 for a redundant
        // one. From 99 % on, SIL 3 is always returned.
        if (dc.AsFactor() < 0.99)
        {
            return hft == Hft.Hft0 ? SafetyIntegrityLevel.Sil2 : SafetyIntegrityLevel.Sil3;
        }

        return SafetyIntegrityLevel.Sil3;
    }

    /// <summary>
    ///     Calculates MTTFD by given B10d and nop values. Uses <seealso cref="LambdaDFromB10D" /> and
    ///     <seealso cref="MttfdFromLambdaD" />.
    /// </summary>
    /// <param name="b10d">Characteristic value in switching cycles</param>
    /// <param name="nop">Average frequency of usage, average number of operations per year.</param>
    /// <returns>mttfd</returns>
    public double MttfdFromB10D(B10D b10d, Frequency nop)
    {
        double nopYearly = nop.PerYear();

        // 0.1 to get 10%
        return b10d.Value / (0.1 * nopYearly);
    }

    /// <summary>
    ///     Calculate MTTFD by LambdaD <script type="math/tex">MTTFD=1/\lambda_D</script>.
    /// </summary>
    /// <param name="lambdaD">lambdaD value.</param>
    /// <returns>mttfd</returns>
    public double MttfdFromLambdaD(double lambdaD)
    {
        //(lambdaD gen. [1/year]), computed mttfd [hours -> years]
        return 1.0 / (lambdaD * 24 * 365);
    }

    /// <summary>
    ///     Calculates MTTFd by given MTTF and R<script type="math/tex">_{dF}</script> by
    ///     <script type="math/tex">MTTFd = MTTF / R_dF</script>.
    /// </summary>
    /// <param name="mttf">mttf value.</param>
    /// <param name="rdf">Proportion of the demands causing wear of the component.</param>
    /// <returns>mttfd</returns>
    public double MttfdFromMttf(double mttf, Percent rdf)
    {
        // An rdf of 0 % divides by zero here. Unlike in B10D, there is no fallback.
        return mttf / rdf.AsFactor();
    }

    /// <summary>
    /// Returns MTTFD according to Höhle et al (2016, S. 305f).
    /// </summary>
    /// <param name="pfhd">PFH</param>
    /// <returns>mttfd</returns>
    /// <remarks>Currently used to get MTTFD from PFH for SISTEMA-XML imports.</remarks>
    public double MttfdFromPfhd(Pfhd pfhd)
    {
        // PFHd per hour is inverted and converted to years. For example, 1e-6 gives about 114
        // years.
        return 1 / pfhd.Value * (1.0 / (24 * 365));
    }

    /// <summary>
    ///     Calculates mttfd for one channel from its mttfds of its subsystems.
    ///     <script type="math/tex">MTTFD_C = 1/(1/MTTFD_1 + 1/MTTFD_2 +...)</script>.
    /// </summary>
    /// <param name="mttfds">Array of mttfd of each subsystem.</param>
    /// <returns>mttfd of the channel.</returns>
    public double MttfdForChannel(double[] mttfds)
    {
        // Entries that are NaN, zero or negative are ignored. For example, MTTFd 10 and 40 give 1
        // / (0.1 + 0.025) = 8.
        var denominator = mttfds.Where(x => !double.IsNaN(x) && x > 0).Sum(x => 1 / x);

        // If no valid entry remains, the denominator is 0 and NaN is returned instead of infinity.
        if (!(denominator > 0))
        {
            return double.NaN;
        }

        return 1 / denominator;
    }

    /// <summary>
    ///     Calculates mttfd for one channel of subsystems.
    ///     <script type="math/tex">MTTFD_C = 2/3\cdot (MTTFD_1 +... - 1/(1/MTTFD_1 + 1/MTTFD_2 + ... ))</script>.
    /// </summary>
    /// <param name="mttfds">Array of mttfd of each subsystem.</param>
    /// <returns>mttfd of the channel.</returns>
    public double MttfdForChannelGroup(double[] mttfds)
    {
        // The formula symmetrises the channel values. For example, 10 and 40 give 2/3 * (50 - 8) =
        // 28. A zero entry makes the inner sum infinite.
        return 2.0 / 3.0 * (mttfds.Sum() - 1.0 / mttfds.Sum(m => 1 / m));
    }

    /// <summary>
    ///     Uses values from one leave of the input tree. Uses the underlying primary values bottom-up to get <see cref="Pfhd" />.
    /// </summary>
    /// <param name="b10d">Characteristic value in switching cycles.</param>
    /// <param name="t2">Mean down time for diagnostics (testing) in hours.</param>
    /// <param name="architecture">Architectural class.</param>
    /// <param name="dc">Diagnostic capability</param>
    /// <param name="t1">Mean down time for repair in hours.</param>
    /// <param name="beta">CCf factor.</param>
    /// <returns>The corresponding PFH.</returns>
    public Pfhd PfhdFromB10DIec(B10D b10d, double t2, ArchitectureIec architecture, Percent dc, double t1, Percent beta)
    {
        double lambdaD = LambdaDFromB10D(b10d, t2);
        return PfhdFromLambdaDIec(lambdaD, architecture, dc, t1, t2, beta);
    }

    /// <summary>
    ///     Wrapper for <see cref="PfhdFromB10DIec" /> with <see cref="B10D" /> derived from <paramref name="b10" /> and
    ///     <paramref name="rdf" />. Uses values from a complete leave of the input tree. Uses the underlying primary
    ///     values bottom-up.
    /// </summary>
    /// <param name="b10">Characteristic value in switching cycles.</param>
    /// <param name="rdf">Proportion of demands causing wear of the component.</param>
    /// <param name="t2">Mean down time for diagnostics (testing) in hours.</param>
    /// <param name="architecture">Architectural class.</param>
    /// <param name="dc">Diagnostic capability</param>
    /// <param name="t1">Mean down time for repair in hours.</param>
    /// <param name="beta">CCf factor.</param>
    /// <returns>The corresponding PFH.</returns>
    public Pfhd PfhdFromB10Iec(double b10, Percent rdf, double t2, ArchitectureIec architecture, Percent dc, double t1, Percent beta)
    {
        var b10d = B10D(b10, rdf);
        return PfhdFromB10DIec(b10d, t2, architecture, dc, t1, beta);
    }

    /// <summary>
    /// Calculates PFHd from B10 by first calculating B10d.
    /// </summary>
    /// <param name="b10">B10</param>
    /// <param name="rdf">Proportion of demands causing wear of the component.</param>
    /// <param name="architecture">Category according to ISO 13849-1.</param>
    /// <param name="dc">Diagnostic capability in percent.</param>
    /// <param name="nop">Operations per time span.</param>
    /// <param name="ccfPoints">Common cause failure points.</param>
    /// <param name="subsystem">Subsystem type.</param>
    /// <param name="testingChannelMttfd">Testing channel MTTFd.</param>
    /// <returns>PFHd according to ISO 13849.</returns>
    public Pfhd PfhdFromB10Iso(double b10, Percent rdf, ArchitectureIso architecture, Percent dc, Frequency nop, CcfPoints ccfPoints, SubsystemType subsystem, TestingChannelMttfd testingChannelMttfd)
    {
        var b10d = B10D(b10, rdf);
        return PfhdFromB10DIso(b10d, architecture, dc, nop, ccfPoints, subsystem, testingChannelMttfd);
    }

    /// <summary>
    /// Calculates PFHd from B10 by first calculating MTTFd.
    /// </summary>
    /// <param name="b10d">B10d</param>
    /// <param name="category">Category according to ISO 13849-1.</param>
    /// <param name="dc">Diagnostic capability in percent.</param>
    /// <param name="nop">Operations per time span.</param>
    /// <param name="ccfPoints">Common cause failure points.</param>
    /// <param name="subsystem">Subsystem type.</param>
    /// <param name="testingChannelMttfd">Testing channel MTTFd.</param>
    /// <returns>PFHd according to ISO 13849.</returns>
    public Pfhd PfhdFromB10DIso(B10D b10d, ArchitectureIso architecture, Percent dc, Frequency nop, CcfPoints ccfPoints, SubsystemType subsystem, TestingChannelMttfd testingChannelMttfd)
    {
        double mttfd = MttfdFromB10D(b10d, nop);
        return PfhdFromMttfdIso(architecture, dc, mttfd, ccfPoints, subsystem, testingChannelMttfd);
    }

    /// <summary>
    ///     Uses values from one leave of the input tree and uses the underlying primary values bottom-up to get
    ///     <see cref="Pfhd" />. Wrapper for <see cref="SumLambdaDes" />.
    /// </summary>
    /// <param name="lambdaD">lambdaD per channel.</param>
    /// <param name="architecture">Architectural class.</param>
    /// <param name="dc">Diagnostic capability</param>
    /// <param name="t1">Mean down time for repair in hours.</param>
    /// <param name="t2">Mean down time for diagnostics (testing) in hours.</param>
    /// <param name="beta">CCf factor.</param>
    /// <returns>PFH.</returns>
    public Pfhd PfhdFromLambdaDIec(double lambdaD, ArchitectureIec architecture, Percent dc, double t1, double t2, Percent beta)
    {
        return architecture switch
        {
            ArchitectureIec.TwoChannel => new Pfhd(SumLambdaDes([lambdaD, lambdaD], [dc, dc], t1, t2, beta, architecture)),
            _ => new Pfhd(SumLambdaDes([lambdaD], [dc], t1, t2, beta, architecture))
        };
    }

    /// <summary>
    /// Calculates PFHd from lambda by first calculating MTTFd.
    /// </summary>
    /// <param name="lambdaD">Lambda D</param>
    /// <param name="category">Category according to ISO 13849-1.</param>
    /// <param name="dc">Diagnostic capability in percent.</param>
    /// <param name="ccfPoints">Common cause failure points.</param>
    /// <param name="subsystem">Subsystem type.</param>
    /// <param name="testingChannelMttfd">Testing channel MTTFd.</param>
    /// <returns>PFHd according to ISO 13849.</returns>
    public Pfhd PfhdFromLambdaDIso(double lambdaD, ArchitectureIso architecture, Percent dc, CcfPoints ccfPoints, SubsystemType subsystem, TestingChannelMttfd testingChannelMttfd)
    {
        double mttfd = MttfdFromLambdaD(lambdaD);
        return PfhdFromMttfdIso(architecture, dc, mttfd, ccfPoints, subsystem, testingChannelMttfd);
    }

    /// <summary>
    ///     Uses values from one leave of the input tree and uses the underlying primary values bottom-up to get
    ///     <see cref="Pfhd" />. Wrapper for <see cref="PfhdFromLambdaDIec(double, ArchitectureIec, Percent, double, double, Percent)" />.
    /// </summary>
    /// <param name="mtbf">Mean time between failures.</param>
    /// <param name="rdf">Proportion of the demands causing wear of the component.</param>
    /// <param name="architecture">Architectural class.</param>
    /// <param name="dc">Diagnostic capability</param>
    /// <param name="t1">Mean down time for repair in hours.</param>
    /// <param name="t2">Mean down time for diagnostics (testing) in hours.</param>
    /// <param name="beta">CCf factor.</param>
    /// <returns>PFH.</returns>
    public Pfhd PfhdFromMtbfIec(double mtbf, Percent rdf, ArchitectureIec architecture, Percent dc, double t1, double t2, Percent beta)
    {
        double lambdaD = LambdaDFromMtbf(mtbf, rdf);
        return PfhdFromLambdaDIec(lambdaD, architecture, dc, t1, t2, beta);
    }

    /// <summary>
    /// Calculates PFHd from MTBF by first calculating MTTFd.
    /// </summary>
    /// <param name="mtbf">MTBF</param>
    /// <param name="rdf">Proportion of the demands causing wear of the component.</param>
    /// <param name="category">Category according to ISO 13849-1.</param>
    /// <param name="dc">Diagnostic capability in percent.</param>
    /// <param name="ccfPoints">Common cause failure points.</param>
    /// <param name="subsystem">Subsystem type.</param>
    /// <param name="testingChannelMttfd">Testing channel MTTFd.</param>
    /// <returns>PFHd according to ISO 13849.</returns>
    public Pfhd PfhdFromMtbfIso(double mtbf, Percent rdf, ArchitectureIso architecture, Percent dc, CcfPoints ccfPoints, SubsystemType subsystem, TestingChannelMttfd testingChannelMttfd)
    {
        double mttf = MttfFromMtbf(mtbf);
        double mttfd = MttfdFromMttf(mttf, rdf);
        return PfhdFromMttfdIso(architecture, dc, mttfd, ccfPoints, subsystem, testingChannelMttfd);
    }

	/// <summary>	
	///     Uses values from one leave of the input tree and uses the underlying primary values bottom-up to get	
	///     <see cref="Pfhd" />	
	/// </summary>	
	/// <param name="mttfd">mttdf per channel.</param>	
	/// <param name="architecture">Architectural class.</param>	
	/// <param name="dc">Diagnostic capability</param>	
	/// <param name="t1">Timeinterval between two diagnostic tests</param>	
	/// <param name="t2">Mean down time for diagnostics (testing) in hours.</param>	
	/// <param name="beta">CCf factor.</param>	
	/// <returns>PFH.</returns>	
	public Pfhd PfhdFromMttfdIec(double mttfd, ArchitectureIec architecture, Percent dc, double t1, double t2, Percent beta)
	{
        double lambdaD = LambdaDFromMttfd(mttfd);
		return PfhdFromLambdaDIec(lambdaD, architecture, dc, t1, t2, beta);
	}

	/// <summary>
	/// Calculates PFHd from MTTFd by the ISO 13849 lookup tables. Wrapper for <see cref="PfhdFromMttfdIso(ArchitectureIso, Percent, double, CcfPoints, SubsystemType, TestingChannelMttfd)"/>.
	/// </summary>
	/// <param name="mttfd"></param>
	/// <param name="category">Category according to ISO 13849-1.</param>
	/// <param name="dc">Diagnostic capability in percent.</param>
	/// <param name="ccfPoints">Common cause failure points.</param>
	/// <param name="subsystem">Subsystem type.</param>
	/// <param name="testingChannelMttfd">Testing channel MTTFd.</param>
	/// <returns>Pfhd</returns>
	public Pfhd PfhdFromMttfdIso(double mttfd, ArchitectureIso architecture, Percent dc, CcfPoints ccfPoints, SubsystemType subsystem, TestingChannelMttfd testingChannelMttfd)
    {
        return PfhdFromMttfdIso(architecture, dc, mttfd, ccfPoints, subsystem, testingChannelMttfd);
    }

	/// <summary>
	///     Uses values from one leave of the input tree and uses the underlying primary values bottom-up to get
	///     <see cref="Pfhd" />. Wrapper for <see cref="PfhdFromLambdaDIec(double, ArchitectureIec, Percent, double, double, Percent)" />.
	/// </summary>
	/// <param name="mttf">Mean time to failures.</param>
	/// <param name="rdf">Proportion of the demands causing wear of the component.</param>
	/// <param name="architecture">Architectural class.</param>
	/// <param name="dc">Diagnostic capability</param>
	/// <param name="t1">Mean down time for repair in hours.</param>
	/// <param name="t2">Mean down time for diagnostics (testing) in hours.</param>
	/// <param name="beta">CCf factor.</param>
	/// <returns>PFH.</returns>
	public Pfhd PfhdFromMttfIec(double mttf, Percent rdf, ArchitectureIec architecture, Percent dc, double t1, double t2, Percent beta)
    {
        double lambdaD = LambdaDFromMttf(mttf, rdf);
        return PfhdFromLambdaDIec(lambdaD, architecture, dc, t1, t2, beta);
    }

    /// <summary>
    /// Calculates PFHd from MTTF by first calculating MTTFd.
    /// </summary>
    /// <param name="mttf">MTTF</param>
    /// <param name="rdf">Proportion of the demands causing wear of the component.</param>
    /// <param name="category">Category according to ISO 13849-1.</param>
    /// <param name="dc">Diagnostic capability in percent.</param>
    /// <param name="ccfPoints">Common cause failure points.</param>
    /// <param name="subsystem">Subsystem type.</param>
    /// <param name="testingChannelMttfd">Testing channel MTTFd.</param>
    /// <returns>PFHd according to ISO 13849.</returns>
    public Pfhd PfhdFromMttfIso(double mttf, Percent rdf, ArchitectureIso architecture, Percent dc, CcfPoints ccfPoints, SubsystemType subsystem, TestingChannelMttfd testingChannelMttfd)
    {
        double mttfd = MttfdFromMttf(mttf, rdf);
        return PfhdFromMttfdIso(architecture, dc, mttfd, ccfPoints, subsystem, testingChannelMttfd);
    }

    /// <summary>
    ///     Uses values from one leave of the input tree and uses the underlying primary values bottom-up to get
    ///     <see cref="Pfhd" />. Wrapper for <see cref="SumLambdaDes" />.
    /// </summary>
    /// <param name="lambdaDs">lambdaD per channel.</param>
    /// <param name="architecture">Architectural class.</param>
    /// <param name="dcs">Diagnostic capability</param>
    /// <param name="t1">Test interval</param>
    /// <param name="t2">Mean down time for diagnostics (testing) in hours.</param>
    /// <param name="beta">CCf factor.</param>
    /// <returns>PFH.</returns>
    public Pfhd PfhdFromLambdaDIec(double[] lambdaDs, ArchitectureIec architecture, Percent[] dcs, double t1, double t2, Percent beta)
    {
        return new Pfhd(SumLambdaDes(lambdaDs, dcs, t1, t2, beta, architecture));
    }


    /// <summary>
    ///     Utility method to sum all PFHDs except invalid values ("no calculation").
    /// </summary>
    /// <param name="pfhds">List of PFHDs to accumulate.</param>
    /// <returns>The sum of all valid PFHDs.</returns>
    public Pfhd PfhdFromPfhds(Pfhd[] pfhds)
    {
        // None entries stand for "no calculation" and are left out of the sum instead of counting
        // as a number.
        return pfhds.Where(x => x != Pfhd.None).Sum();
    }

    /// <summary>
    ///     Calculates SFF.
    ///     <script type="math/tex">SFF_1 = \lambda_(S_1) + \lambda_(DD_1)</script>
    ///     <script type="math/tex">SFF_2 = \lambda_(S_1) + \lambda_(DD_1) + \lambda_(S_2) + \lambda_(DD_2)</script>
    /// </summary>
    /// <param name="lambda">Lambda array to select the i-th element for SFF_i from.</param>
    /// <param name="lambdaDD">LambdaDD array to select the i-th element for SFF_i from.</param>
    /// <param name="lambdaS">LambdaS array to select the i-th element for SFF_i from.</param>
    /// <param name="architecture">Architectural class. This defines the arrays to be larger than two elements.</param>
    /// <returns>SFF.</returns>
    public int Sff(double[] lambda, double[] lambdaDD, double[] lambdaS, ArchitectureIec architecture)
    {
        // All three arrays must have the same length. More than two entries are rejected before
        // the architecture is looked at.
        if (lambda.Length != lambdaDD.Length || lambdaDD.Length != lambdaS.Length)
        {
            throw new ArgumentException();
        }

        if (lambda.Length > 2)
        {
            throw new NotImplementedException("How to calculate Sff from more than two values?");
        }

        switch (architecture)
        {
            case ArchitectureIec.OneChannel:
                // The ratio is floored to whole percent, so 89.9 % becomes 89.
                return (int)Math.Floor((lambdaS[0] + lambdaDD[0]) / lambda[0] * 100);
            case ArchitectureIec.TwoChannel:
                return (int)Math.Floor((lambdaS[0] + lambdaDD[0] + lambdaS[1] + lambdaDD[1]) / (lambda[0] + lambda[1]) * 100);
            default:
                throw new ArgumentOutOfRangeException(nameof(architecture), architecture, null);
        }
    }

    /// <summary>
    ///     Calculates SFF by <see cref="Sff(double[],double[],double[],ArchitectureIec)" />.
    ///     Wrapper for single values of lambda, lambdaDD and lambdaS and one-channel architecture (thus allowing only this
    ///     case).
    /// </summary>
    /// <param name="lambda">Lambda to select the i-th element for SFF_i from.</param>
    /// <param name="lambdaDD">LambdaDD to select the i-th element for SFF_i from.</param>
    /// <param name="lambdaS">LambdaS to select the i-th element for SFF_i from.</param>
    /// <param name="architecture">Architectural class. This defines the arrays to be larger than two elements.</param>
    /// <returns>SFF.</returns>
    public int Sff(double lambda, double lambdaDD, double lambdaS, ArchitectureIec architecture)
    {
        // The scalar overload accepts only one channel, because a single value cannot fill two
        // channels.
        if (architecture != ArchitectureIec.OneChannel)
        {
            throw new ArgumentOutOfRangeException(nameof(architecture));
        }

        return Sff(new[] { lambda }, new[] { lambdaDD }, new[] { lambdaS }, architecture);
    }

    /// <summary>
    ///     Calculates lambdaD.
    ///     <script type="math/tex">lambdaD_{1o1D} = lambdaD_1 * (1 - DC_1)</script>
    ///     <script type="math/tex">
    ///         lambdaD_{1oo2D} = \frac{(1-b)^2*lambdaD_1 * lambdaD_2 * (\frac{DC_1 + DC_2}{2} * t2 + (1-\frac{DC_1 + DC_2}{2}) * t1} + (1-b) * lambdaD_1)
    ///         </script>
    /// </summary>
    /// <param name="lambdaDs">lambdaD of each channel.</param>
    /// <param name="dcs">DC of each channel.</param>
    /// <param name="t1">Timeinterval between two test.</param>
    /// <param name="t2">Mean down time for diagnostics (testing) in hours.</param>
    /// <param name="beta">CCf factor.</param>
    /// <param name="architecture">Architecture or channel structure.</param>
    /// <returns>Sum of lambdaD of each channel resp. subsystem.</returns>
    public double SumLambdaDes(double[] lambdaDs, Percent[] dcs, double t1, double t2, Percent beta, ArchitectureIec architecture)
    {
        switch (architecture)
        {
            case ArchitectureIec.OneChannel:
                // One channel keeps only the undetected part of each lambdaD. For example, lambdaD
                // 1e-6 with DC 90 % gives 1e-7. With several entries the parts are summed, and
                // pairs beyond the shorter array are dropped by Zip.
                return lambdaDs.Zip(dcs, (lambdaDe, dc) => (lambdaDe, dc)).Sum(t => t.lambdaDe * (1d - t.dc.AsFactor()));
            case ArchitectureIec.TwoChannel:
                // A NaN time interval would spread into the result anyway. It is returned
                // explicitly, so callers can treat it like the NaN from the other lambda helpers.
                if (double.IsNaN(t1) || double.IsNaN(t2))
                {
                    return double.NaN;
                }

                double b = beta.AsFactor();
                double bmin1Square = (1d - b) * (1d - b);
                double dcAccumulator = dcs.Sum(d => d.AsFactor()) / dcs.Length;
                // t2 is used in hours, while t1 is converted from years to hours (365 * 24 =
                // 8760). Mixing the units here changes the result by a factor of 8760. The DC used
                // is the plain mean over all channels.
                double timeCombination = dcAccumulator * t2 + (1d - dcAccumulator) * t1 * 365 * 24;

                // The first term is the independent double failure, scaled by (1 - beta)^2 and the
                // combined exposure time. The second term is the common-cause share beta of the
                // mean channel lambda. Only the first two lambdaDs entries are used, so
                // two-channel input needs at least two.
                return bmin1Square * lambdaDs[0] * lambdaDs[1] * timeCombination + b * ((lambdaDs[0] + lambdaDs[1]) / 2d);
            default:
                throw new ArgumentOutOfRangeException(nameof(architecture), architecture, null);
        }
    }

    /// <summary>
    ///     Calculates t1 for complete system. Returns minimum of t1s.
    /// </summary>
    /// <param name="t1s">t1 per channel</param>
    /// <returns>minimum t1s</returns>
    public double T1FromT1s(double[] t1s)
    {
        // NaN entries are ignored, and the smallest valid interval is taken. With no valid entry
        // the result is NaN.
        var validT1S = t1s.Where(x => !double.IsNaN(x)).ToList();
        if (!validT1S.Any())
        {
            return double.NaN;
        }

        return validT1S.Min();
    }

    /// <summary>
    ///     Calculates T2. Returns <see cref="Frequency.PerHour" />.
    /// </summary>
    /// <param name="frequency">nop</param>
    /// <returns>frequency per hour</returns>
    public double T2(Frequency frequency)
    {
        return frequency.PerHour();
    }

    /// <summary>
    ///     Returns service life from B10d.
    /// </summary>
    /// <param name="b10d">b10d</param>
    /// <param name="t2">nop per minute</param>
    /// <returns>Service Life in year</returns>
    public double WearRelatedServiceLifeFromB10d(B10D b10d, Frequency t2)
    {
        // The service life in years is B10d divided by the operations per year.
        return b10d.Value / t2.PerYear();
    }

    /// <summary>
    ///     Returns MTTF from given MTBF. Trivial but needed for better error checking: The MTBF is explicitly marked as MTTF.
    /// </summary>
    /// <param name="mtbf">mean time to failure</param>
    /// <returns>mean time to failure</returns>
    public double MttfFromMtbf(double mtbf)
    {
        return mtbf;
    }

    #endregion
}
