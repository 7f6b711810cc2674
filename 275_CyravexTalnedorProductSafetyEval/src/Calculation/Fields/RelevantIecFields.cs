/*
 * Builds the ordered list of input and display fields that a safety calculation shows, based on
 * the fault-rate method, the channel architecture and, for detection and reaction, the diagnostic
 * coverage. Each public entry point first chooses a method-specific sequence. The detection and
 * reaction entry points may then append the well-tried-components field, and every non-empty
 * result is finally passed through ConcatCommonResultFields. All sequences are built by iterator
 * methods, so each field is produced only when the caller enumerates the result, and the sequence
 * is produced again on every enumeration. ForTwoChannels stands apart and returns a fixed display
 * list.
 */
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation.Fields;

/// <summary>
/// Stateless helper; every field it yields comes from RelevantFieldInstances, and the order of the
/// yields is the order in which the fields are returned.
/// </summary>
internal static class RelevantIecFields
{
    /// <summary>
    /// Picks the field sequence for the detection path. A Sil fault rate is checked before the
    /// architecture, so Sil with ArchitectureIec.None still gets the SIL fields plus the result
    /// fields, while every other method with architecture None gets nothing.
    /// </summary>
    public static IEnumerable<FieldInformation> ForDetectionWith(CalculationFaultrate calculationFaultRate, ArchitectureIec architecture, int dc, SafetyIntegrityLevel sil)
    {
        IEnumerable<FieldInformation> fields;

        if (calculationFaultRate == CalculationFaultrate.Sil)
        {
            fields = DetectSil(sil);
        }
        else
        {
            // This early return also skips ConcatCommonResultFields, so the caller receives a
            // sequence with no PFHD or SIL result display fields.
            if (architecture == ArchitectureIec.None)
            {
                return Enumerable.Empty<FieldInformation>();
            }

            switch (calculationFaultRate)
            {
                case CalculationFaultrate.B10:
                    fields = DetectB10(architecture);
                    break;
                case CalculationFaultrate.B10D:
                    fields = DetectB10D(architecture);
                    break;
                case CalculationFaultrate.Mttf:
                    fields = DetectMttf(architecture);
                    break;
                case CalculationFaultrate.Mttfd:
                    fields = DetectMttfd(architecture);
                    break;
                case CalculationFaultrate.Mtbf:
                    fields = DetectMtbf(architecture);
                    break;
                case CalculationFaultrate.LambdaD:
                    fields = DetectLambdaD(architecture);
                    break;
                // Reached only when the architecture is not None; it then yields the same fields
                // as the Sil branch, including a PFHD range taken from sil.
                case CalculationFaultrate.None:
                    fields = DetectSil(sil);
                    break;
                // An unmapped method returns an empty sequence, without result fields and without
                // the well-tried-components check.
                default:
                    return Enumerable.Empty<FieldInformation>();
            }
        }

        // The architecture is checked here even after the Sil branch. For example, OneChannel with
        // dc 59 appends WellTriedComponents after the method fields and before the PFHD and SIL
        // displays; dc 60 or a two-channel architecture leaves it out.
        if (architecture == ArchitectureIec.OneChannel && dc < 60)
        {
            fields = ConcatWellTriedComponents(fields);
        }

        // This wrapper runs last, so the well-tried field always comes before DisplayPfhd,
        // DisplaySil and DisplaySilCl.
        return ConcatCommonResultFields(fields);
    }

    /// <summary>
    /// The evaluation path takes no dc value and never adds WellTriedComponents. Its switch has no
    /// CalculationFaultrate.None case, so None reaches the default branch and returns an empty
    /// sequence, whereas the detection path maps None to the SIL fields.
    /// </summary>
    public static IEnumerable<FieldInformation> ForEvaluationWith(CalculationFaultrate calculationFaultRate, ArchitectureIec architecture, SafetyIntegrityLevel sil)
    {
        IEnumerable<FieldInformation> fields;

        if (calculationFaultRate == CalculationFaultrate.Sil)
        {
            fields = EvaluateSil(sil);
        }
        else
        {
            if (architecture == ArchitectureIec.None)
            {
                return Enumerable.Empty<FieldInformation>();
            }

            switch (calculationFaultRate)
            {
                case CalculationFaultrate.B10:
                    fields = EvaluateB10(architecture);
                    break;
                case CalculationFaultrate.B10D:
                    fields = EvaluateB10D(architecture);
                    break;
                case CalculationFaultrate.Mttf:
                    fields = EvaluateMttf(architecture);
                    break;
                case CalculationFaultrate.Mttfd:
                    fields = EvaluateMttfd(architecture);
                    break;
                case CalculationFaultrate.Mtbf:
                    fields = EvaluateMtbf(architecture);
                    break;
                case CalculationFaultrate.LambdaD:
                    fields = EvaluateLambdaD(architecture);
                    break;
                // Also catches CalculationFaultrate.None and returns no fields at all.
                default:
                    return Enumerable.Empty<FieldInformation>();
            }
        }

        return ConcatCommonResultFields(fields);
    }

    /// <summary>
    /// Follows the same branching as the detection path, with reaction-specific sequences. As in
    /// evaluation, CalculationFaultrate.None reaches the default branch and returns an empty
    /// sequence.
    /// </summary>
    public static IEnumerable<FieldInformation> ForReactionWith(CalculationFaultrate calculationFaultRate, ArchitectureIec architecture, int dc, SafetyIntegrityLevel sil)
    {
        IEnumerable<FieldInformation> fields;

        if (calculationFaultRate == CalculationFaultrate.Sil)
        {
            fields = ReactSil(sil);
        }
        else
        {
            if (architecture == ArchitectureIec.None)
            {
                return Enumerable.Empty<FieldInformation>();
            }

            switch (calculationFaultRate)
            {
                case CalculationFaultrate.B10:
                    fields = ReactB10(architecture);
                    break;
                case CalculationFaultrate.B10D:
                    fields = ReactB10D(architecture);
                    break;
                case CalculationFaultrate.Mttf:
                    fields = ReactMttf(architecture);
                    break;
                case CalculationFaultrate.Mttfd:
                    fields = ReactMttfd(architecture);
                    break;
                case CalculationFaultrate.Mtbf:
                    fields = ReactMtbf(architecture);
                    break;
                case CalculationFaultrate.LambdaD:
                    fields = ReactLambdaD(architecture);
                    break;
                default:
                    return Enumerable.Empty<FieldInformation>();
            }
        }

        // Uses the same threshold as detection: one channel with dc below 60 appends
        // WellTriedComponents.
        if (architecture == ArchitectureIec.OneChannel && dc < 60)
        {
            fields = ConcatWellTriedComponents(fields);
        }

        return ConcatCommonResultFields(fields);
    }

    /// <summary>
    /// Returns display fields for both channels and the CCF factor, followed by the same three
    /// result displays that ConcatCommonResultFields appends. It does not pass through that
    /// wrapper, so no DisplayCcfPoints is inserted before CcfFactor. Only SubsystemType.Detection
    /// gets the two-channel architectural constraints field, placed between CcfFactor and
    /// DisplayLambdaD.
    /// </summary>
    public static IEnumerable<FieldInformation> ForTwoChannels(SubsystemType subsystem)
    {
        yield return RelevantFieldInstances.DisplayDc1;
        yield return RelevantFieldInstances.DisplayDc2;
        yield return RelevantFieldInstances.DisplayMaxServiceLifeTimeT1Channel1;
        yield return RelevantFieldInstances.DisplayMaxServiceLifeTimeT1Channel2;
        yield return RelevantFieldInstances.DisplayTestIntervallT2Channel1;
        yield return RelevantFieldInstances.DisplayTestIntervallT2Channel2;
        yield return RelevantFieldInstances.CcfFactor;

        if(subsystem == SubsystemType.Detection)
        { 
            yield return RelevantFieldInstances.ArchitecturalConstraints(ArchitectureIec.TwoChannel);
        }
        
        yield return RelevantFieldInstances.DisplayLambdaD;
        yield return RelevantFieldInstances.DisplayLambdaD1;
        yield return RelevantFieldInstances.DisplayLambdaD2;
        yield return RelevantFieldInstances.DisplayPfhd;
        yield return RelevantFieldInstances.DisplaySil;
        yield return RelevantFieldInstances.DisplaySilCl;
    }

    /// <summary>
    /// B10 and MTTF-style methods add RatioOfDangerousFailures after the rate field. B10D, MTTFd
    /// and lambda-D, which are already dangerous-failure values, omit it.
    /// </summary>
    private static IEnumerable<FieldInformation> DetectB10(ArchitectureIec architecture)
    {
        yield return RelevantFieldInstances.B10;
        yield return RelevantFieldInstances.RatioOfDangerousFailures;

        foreach (var commonB10DetectionField in CommonB10DetectionFields(architecture))
        {
            yield return commonB10DetectionField;
        }
    }

    private static IEnumerable<FieldInformation> DetectB10D(ArchitectureIec architecture)
    {
        yield return RelevantFieldInstances.B10D;

        foreach (var commonB10DetectionField in CommonB10DetectionFields(architecture))
        {
            yield return commonB10DetectionField;
        }
    }

    /// <summary>
    /// Shares its structure with the Mtbf, Mttf and Mttfd detection sequences: rate field, T2, T1,
    /// DC, an optional two-channel block, then DisplayLambdaD. For detection, OneChannel gets no
    /// architectural constraints field, unlike the reaction path.
    /// </summary>
    private static IEnumerable<FieldInformation> DetectLambdaD(ArchitectureIec architecture)
    {
        yield return RelevantFieldInstances.LambdaD;
        yield return RelevantFieldInstances.TestIntervallT2Channel1;
        yield return RelevantFieldInstances.MaxServiceLifeTimeT1Channel1;
        yield return RelevantFieldInstances.Dc(CalculationField.Dc);

        // Two-channel detection yields CcfFactor before ArchitecturalConstraints.
        // ConcatCommonResultFields will insert DisplayCcfPoints directly ahead of CcfFactor.
        if (architecture == ArchitectureIec.TwoChannel)
        {
            yield return RelevantFieldInstances.CcfFactor;
            yield return RelevantFieldInstances.ArchitecturalConstraints(architecture);
        }

        yield return RelevantFieldInstances.DisplayLambdaD;
    }

    /// <summary>
    /// Same layout as DetectLambdaD, with Mtbf and the dangerous-failure ratio replacing the
    /// lambda-D input.
    /// </summary>
    private static IEnumerable<FieldInformation> DetectMtbf(ArchitectureIec architecture)
    {
        yield return RelevantFieldInstances.Mtbf;
        yield return RelevantFieldInstances.RatioOfDangerousFailures;
        yield return RelevantFieldInstances.TestIntervallT2Channel1;
        yield return RelevantFieldInstances.MaxServiceLifeTimeT1Channel1;
        yield return RelevantFieldInstances.Dc(CalculationField.Dc);

        if (architecture == ArchitectureIec.TwoChannel)
        {
            yield return RelevantFieldInstances.CcfFactor;
            yield return RelevantFieldInstances.ArchitecturalConstraints(architecture);
        }

        yield return RelevantFieldInstances.DisplayLambdaD;
    }

    /// <summary>
    /// Same layout as DetectMtbf, with Mttf as the rate field.
    /// </summary>
    private static IEnumerable<FieldInformation> DetectMttf(ArchitectureIec architecture)
    {
        yield return RelevantFieldInstances.Mttf;
        yield return RelevantFieldInstances.RatioOfDangerousFailures;
        yield return RelevantFieldInstances.TestIntervallT2Channel1;
        yield return RelevantFieldInstances.MaxServiceLifeTimeT1Channel1;
        yield return RelevantFieldInstances.Dc(CalculationField.Dc);

        if (architecture == ArchitectureIec.TwoChannel)
        {
            yield return RelevantFieldInstances.CcfFactor;
            yield return RelevantFieldInstances.ArchitecturalConstraints(architecture);
        }

        yield return RelevantFieldInstances.DisplayLambdaD;
    }

    /// <summary>
    /// Same layout as DetectLambdaD, with Mttfd as the rate field and no ratio field.
    /// </summary>
    private static IEnumerable<FieldInformation> DetectMttfd(ArchitectureIec architecture)
    {
        yield return RelevantFieldInstances.Mttfd;
        yield return RelevantFieldInstances.TestIntervallT2Channel1;
        yield return RelevantFieldInstances.MaxServiceLifeTimeT1Channel1;
        yield return RelevantFieldInstances.Dc(CalculationField.Dc);

        if (architecture == ArchitectureIec.TwoChannel)
        {
            yield return RelevantFieldInstances.CcfFactor;
            yield return RelevantFieldInstances.ArchitecturalConstraints(architecture);
        }

        yield return RelevantFieldInstances.DisplayLambdaD;
    }

    /// <summary>
    /// Yields the same three fields as EvaluateSil and ReactSil: the SIL input, a PFHD field
    /// bounded by sil, and T1. Because this is an iterator, GetPfhdField and its limit lookup run
    /// only when the sequence is enumerated.
    /// </summary>
    private static IEnumerable<FieldInformation> DetectSil(SafetyIntegrityLevel sil)
    {
        yield return RelevantFieldInstances.Sil;
        yield return GetPfhdField(sil);
        yield return RelevantFieldInstances.MaxServiceLifeTimeT1Channel1;
    }

    /// <summary>
    /// Uses CommonB10EvaluationFields, which yields the same fields in the same order as
    /// CommonB10DetectionFields. A change to one of them does not carry over to the other.
    /// </summary>
    private static IEnumerable<FieldInformation> EvaluateB10(ArchitectureIec architecture)
    {
        yield return RelevantFieldInstances.B10;
        yield return RelevantFieldInstances.RatioOfDangerousFailures;

        foreach (var commonB10DetectionField in CommonB10EvaluationFields(architecture))
        {
            yield return commonB10DetectionField;
        }
    }

    private static IEnumerable<FieldInformation> EvaluateB10D(ArchitectureIec architecture)
    {
        yield return RelevantFieldInstances.B10D;

        foreach (var commonB10DetectionField in CommonB10EvaluationFields(architecture))
        {
            yield return commonB10DetectionField;
        }
    }

    /// <summary>
    /// Evaluation sequences yield ArchitecturalConstraints before CcfFactor, the reverse of
    /// detection. With an editable CCF factor the final order becomes ArchitecturalConstraints,
    /// DisplayCcfPoints, CcfFactor, whereas detection produces DisplayCcfPoints, CcfFactor,
    /// ArchitecturalConstraints.
    /// </summary>
    private static IEnumerable<FieldInformation> EvaluateLambdaD(ArchitectureIec architecture)
    {
        yield return RelevantFieldInstances.LambdaD;
        yield return RelevantFieldInstances.TestIntervallT2Channel1;
        yield return RelevantFieldInstances.MaxServiceLifeTimeT1Channel1;
        yield return RelevantFieldInstances.Dc(CalculationField.Dc);

        if (architecture == ArchitectureIec.TwoChannel)
        {
            yield return RelevantFieldInstances.ArchitecturalConstraints(architecture);
            yield return RelevantFieldInstances.CcfFactor;
        }

        yield return RelevantFieldInstances.DisplayLambdaD;
    }

    /// <summary>
    /// Same layout as EvaluateLambdaD, with Mtbf and the dangerous-failure ratio as the rate
    /// inputs.
    /// </summary>
    private static IEnumerable<FieldInformation> EvaluateMtbf(ArchitectureIec architecture)
    {
        yield return RelevantFieldInstances.Mtbf;
        yield return RelevantFieldInstances.RatioOfDangerousFailures;
        yield return RelevantFieldInstances.TestIntervallT2Channel1;
        yield return RelevantFieldInstances.MaxServiceLifeTimeT1Channel1;
        yield return RelevantFieldInstances.Dc(CalculationField.Dc);

        if (architecture == ArchitectureIec.TwoChannel)
        {
            yield return RelevantFieldInstances.ArchitecturalConstraints(architecture);
            yield return RelevantFieldInstances.CcfFactor;
        }

        yield return RelevantFieldInstances.DisplayLambdaD;
    }

    /// <summary>
    /// Same layout as EvaluateMtbf, with Mttf as the rate field.
    /// </summary>
    private static IEnumerable<FieldInformation> EvaluateMttf(ArchitectureIec architecture)
    {
        yield return RelevantFieldInstances.Mttf;
        yield return RelevantFieldInstances.RatioOfDangerousFailures;
        yield return RelevantFieldInstances.TestIntervallT2Channel1;
        yield return RelevantFieldInstances.MaxServiceLifeTimeT1Channel1;
        yield return RelevantFieldInstances.Dc(CalculationField.Dc);

        if (architecture == ArchitectureIec.TwoChannel)
        {
            yield return RelevantFieldInstances.ArchitecturalConstraints(architecture);
            yield return RelevantFieldInstances.CcfFactor;
        }

        yield return RelevantFieldInstances.DisplayLambdaD;
    }

    /// <summary>
    /// Same layout as EvaluateLambdaD, with Mttfd as the rate field and no ratio field.
    /// </summary>
    private static IEnumerable<FieldInformation> EvaluateMttfd(ArchitectureIec architecture)
    {
        yield return RelevantFieldInstances.Mttfd;
        yield return RelevantFieldInstances.TestIntervallT2Channel1;
        yield return RelevantFieldInstances.MaxServiceLifeTimeT1Channel1;
        yield return RelevantFieldInstances.Dc(CalculationField.Dc);

        if (architecture == ArchitectureIec.TwoChannel)
        {
            yield return RelevantFieldInstances.ArchitecturalConstraints(architecture);
            yield return RelevantFieldInstances.CcfFactor;
        }

        yield return RelevantFieldInstances.DisplayLambdaD;
    }

    private static IEnumerable<FieldInformation> EvaluateSil(SafetyIntegrityLevel sil)
    {
        yield return RelevantFieldInstances.Sil;
        yield return GetPfhdField(sil);
        yield return RelevantFieldInstances.MaxServiceLifeTimeT1Channel1;
    }

    private static IEnumerable<FieldInformation> ReactB10(ArchitectureIec architecture)
    {
        yield return RelevantFieldInstances.B10;
        yield return RelevantFieldInstances.RatioOfDangerousFailures;

        foreach (var commonB10ReactionField in CommonB10ReactionFields(architecture))
        {
            yield return commonB10ReactionField;
        }
    }

    private static IEnumerable<FieldInformation> ReactB10D(ArchitectureIec architecture)
    {
        yield return RelevantFieldInstances.B10D;

        foreach (var commonB10ReactionField in CommonB10ReactionFields(architecture))
        {
            yield return commonB10ReactionField;
        }
    }

    /// <summary>
    /// On the reaction path the architectural constraints field belongs to OneChannel only, and
    /// TwoChannel gets CcfFactor alone. This matches CommonB10ReactionFields and
    /// CommonMttfReactionFields.
    /// </summary>
    private static IEnumerable<FieldInformation> ReactLambdaD(ArchitectureIec architecture)
    {
        yield return RelevantFieldInstances.LambdaD;
        yield return RelevantFieldInstances.TestIntervallT2Channel1;
        yield return RelevantFieldInstances.MaxServiceLifeTimeT1Channel1;
        yield return RelevantFieldInstances.Dc(CalculationField.Dc);

        if (architecture == ArchitectureIec.OneChannel)
        {
            yield return RelevantFieldInstances.ArchitecturalConstraints(architecture);
        }

        if(architecture == ArchitectureIec.TwoChannel)
        {
            yield return RelevantFieldInstances.CcfFactor;
        }

        yield return RelevantFieldInstances.DisplayLambdaD;
    }

    /// <summary>
    /// Mtbf and Mttf reactions yield the rate field and the ratio, then the shared tail from
    /// CommonMttfReactionFields.
    /// </summary>
    private static IEnumerable<FieldInformation> ReactMtbf(ArchitectureIec architecture)
    {
        yield return RelevantFieldInstances.Mtbf;
        yield return RelevantFieldInstances.RatioOfDangerousFailures;

        foreach (var commonMttfReactionField in CommonMttfReactionFields(architecture))
        {
            yield return commonMttfReactionField;
        }
    }

    private static IEnumerable<FieldInformation> ReactMttf(ArchitectureIec architecture)
    {
        yield return RelevantFieldInstances.Mttf;
        yield return RelevantFieldInstances.RatioOfDangerousFailures;

        foreach (var commonMttfReactionField in CommonMttfReactionFields(architecture))
        {
            yield return commonMttfReactionField;
        }
    }

    /// <summary>
    /// Mttfd is already a dangerous-failure value, so only the shared tail follows it, with no
    /// ratio field.
    /// </summary>
    private static IEnumerable<FieldInformation> ReactMttfd(ArchitectureIec architecture)
    {
        yield return RelevantFieldInstances.Mttfd;

        foreach (var commonMttfReactionField in CommonMttfReactionFields(architecture))
        {
            yield return commonMttfReactionField;
        }
    }

    private static IEnumerable<FieldInformation> ReactSil(SafetyIntegrityLevel sil)
    {
        yield return RelevantFieldInstances.Sil;
        yield return GetPfhdField(sil);
        yield return RelevantFieldInstances.MaxServiceLifeTimeT1Channel1;
    }

    /// <summary>
    /// Streams the input unchanged, except that DisplayCcfPoints is emitted directly before each
    /// CcfFactor field that is not read-only; a read-only CcfFactor gets no points display. It then
    /// appends PFHD, SIL and SIL CL displays. For example, [.., CcfFactor,
    /// ArchitecturalConstraints, DisplayLambdaD] becomes [.., DisplayCcfPoints, CcfFactor,
    /// ArchitecturalConstraints, DisplayLambdaD, DisplayPfhd, DisplaySil, DisplaySilCl].
    /// </summary>
    private static IEnumerable<FieldInformation> ConcatCommonResultFields(IEnumerable<FieldInformation> fields)
    {
        foreach (var field in fields)
        {
            if (field.Field == CalculationField.CcfFactor && !field.ReadOnly)
            {
                yield return RelevantFieldInstances.DisplayCcfPoints;
            }

            yield return field;
        }

        yield return RelevantFieldInstances.DisplayPfhd;
        yield return RelevantFieldInstances.DisplaySil;
        yield return RelevantFieldInstances.DisplaySilCl;
    }

    /// <summary>
    /// Appends WellTriedComponents after every field of the wrapped sequence, so it lands after
    /// DisplayLambdaD or the B10 displays.
    /// </summary>
    private static IEnumerable<FieldInformation> ConcatWellTriedComponents(IEnumerable<FieldInformation> fields)
    {
        foreach (var field in fields)
        {
            yield return field;
        }

        yield return RelevantFieldInstances.WellTriedComponents;
    }

    /// <summary>
    /// B10 detection tail: the shared B10 fields, then, for two channels, CcfFactor followed by
    /// ArchitecturalConstraints.
    /// </summary>
    private static IEnumerable<FieldInformation> CommonB10DetectionFields(ArchitectureIec architecture)
    {
        foreach (var commonB10Field in CommonB10Fields())
        {
            yield return commonB10Field;
        }

        if (architecture == ArchitectureIec.TwoChannel)
        {
            yield return RelevantFieldInstances.CcfFactor;
            yield return RelevantFieldInstances.ArchitecturalConstraints(architecture);
        }
    }

    /// <summary>
    /// Yields exactly what CommonB10DetectionFields yields, including its
    /// CcfFactor-before-constraints order. EvaluateB10 therefore does not follow the
    /// constraints-first order of the other evaluation sequences.
    /// </summary>
    private static IEnumerable<FieldInformation> CommonB10EvaluationFields(ArchitectureIec architecture)
    {
        foreach (var commonB10Field in CommonB10Fields())
        {
            yield return commonB10Field;
        }

        if (architecture == ArchitectureIec.TwoChannel)
        {
            yield return RelevantFieldInstances.CcfFactor;
            yield return RelevantFieldInstances.ArchitecturalConstraints(architecture);
        }
    }

    /// <summary>
    /// Shared by all six B10 and B10D paths. Besides the T2, T1 and DC inputs, it shows the
    /// wear-related service life and a derived B10D before DisplayLambdaD.
    /// </summary>
    private static IEnumerable<FieldInformation> CommonB10Fields()
    {
        yield return RelevantFieldInstances.TestIntervallT2Channel1;
        yield return RelevantFieldInstances.MaxServiceLifeTimeT1Channel1;
        yield return RelevantFieldInstances.Dc(CalculationField.Dc);
        yield return RelevantFieldInstances.DisplayWearRelatedServiceLife;
        yield return RelevantFieldInstances.DisplayB10D;
        yield return RelevantFieldInstances.DisplayLambdaD;
    }

    /// <summary>
    /// Reaction variant of the B10 tail: OneChannel adds ArchitecturalConstraints and TwoChannel
    /// adds only CcfFactor, both placed after the shared B10 displays.
    /// </summary>
    private static IEnumerable<FieldInformation> CommonB10ReactionFields(ArchitectureIec architecture)
    {
        foreach (var commonB10Field in CommonB10Fields())
        {
            yield return commonB10Field;
        }

        if(architecture == ArchitectureIec.OneChannel)
        {
            yield return RelevantFieldInstances.ArchitecturalConstraints(architecture);
        }

        if (architecture == ArchitectureIec.TwoChannel)
        {
            yield return RelevantFieldInstances.CcfFactor;
        }
    }

    /// <summary>
    /// Tail for the Mtbf, Mttf and Mttfd reactions: T2, T1, DC, the single-field architecture
    /// block, then DisplayLambdaD. The lambda-D reaction has the same layout but is written out
    /// separately.
    /// </summary>
    private static IEnumerable<FieldInformation> CommonMttfReactionFields(ArchitectureIec architecture)
    {
        yield return RelevantFieldInstances.TestIntervallT2Channel1;
        yield return RelevantFieldInstances.MaxServiceLifeTimeT1Channel1;
        yield return RelevantFieldInstances.Dc(CalculationField.Dc);

        if (architecture == ArchitectureIec.OneChannel)
        {
            yield return RelevantFieldInstances.ArchitecturalConstraints(architecture);
        }

        if (architecture == ArchitectureIec.TwoChannel)
        {
            yield return RelevantFieldInstances.CcfFactor;
        }

        yield return RelevantFieldInstances.DisplayLambdaD;
    }

    /// <summary>
    /// NotApplicable and None use the plain Pfhd field with no range. Every other level indexes
    /// both PfhdLimits tables by sil to bound the field, so both tables need an entry for each such
    /// level. Any failure there surfaces only when the surrounding sequence is enumerated.
    /// </summary>
    private static NumberFieldInformation GetPfhdField(SafetyIntegrityLevel sil) =>
        sil is SafetyIntegrityLevel.NotApplicable or SafetyIntegrityLevel.None ?
            RelevantFieldInstances.Pfhd :
            RelevantFieldInstances.Pfhd.WithRange(PfhdLimits.SilMinLimits[sil], PfhdLimits.SilMaxLimits[sil]);
}
