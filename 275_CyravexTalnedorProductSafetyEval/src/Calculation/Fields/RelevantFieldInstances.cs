/*
 * Defines the catalogue of field descriptors for the calculation. Each static field pairs a
 * CalculationField with one of four kinds: an editable numeric range, a read-only number, a fixed
 * list of choices, or a boolean. Every instance goes through the private factories at the bottom,
 * which set the read-only flag and the bounds, so the rules for each kind live in one place. The
 * static fields are built once by the static initializer and shared. ArchitecturalConstraints and
 * Dc instead build a new descriptor on each call.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation.Fields;

public static class RelevantFieldInstances
{
    /// <summary>
    /// Inside this class the field's own name hides the ArchitectureIso enum, so the enum values
    /// must be written fully qualified. The same applies to CcfPoints and ArchitecturalConstraints
    /// below. Only Cat3 and Cat4 are offered.
    /// </summary>
    public static readonly FieldInformation ArchitectureIso =
        List(CalculationField.ArchitectureIso, new[] { Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation.ArchitectureIso.Cat3, Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation.ArchitectureIso.Cat4 });

    /// <summary>
    /// Editable numbers carry a minimum and a maximum. B10, B10D, Mtbf, Mttf and the Mttfd fields
    /// all share the range 1 to 999000000000.
    /// </summary>
    public static readonly NumberFieldInformation B10 = Number(CalculationField.B10, 1, 999000000000);
    public static readonly NumberFieldInformation B10D = Number(CalculationField.B10D, 1, 999000000000);
    public static readonly FieldInformation CcfFactor = List(CalculationField.CcfFactor, new[] { CcfFactors.One, CcfFactors.Two, CcfFactors.Five, CcfFactors.Ten });
    public static readonly FieldInformation CcfPoints = List(CalculationField.CcfPoints, new[] { Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation.Fields.CcfPoints.Smaller65, Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation.Fields.CcfPoints.GreaterOrEqual65 });
    /// <summary>
    /// The Display prefix does not by itself mean read-only. DisplayB10D, DisplayDc and
    /// DisplayPfhd, among others, come from ReadOnlyNumber with NaN bounds. DisplayDc1,
    /// DisplayLambdaD1, DisplayMttfd1 and similar fields are editable with real ranges.
    /// </summary>
    public static readonly NumberFieldInformation DisplayB10D = ReadOnlyNumber(CalculationField.B10D);
    public static readonly NumberFieldInformation DisplayCcfPoints = ReadOnlyNumber(CalculationField.CcfPoints);
    public static readonly NumberFieldInformation DisplayDc = ReadOnlyNumber(CalculationField.Dc);
    /// <summary>
    /// Uses the same 0 to 100 range as Dc(), so unlike Percent fields it permits zero.
    /// </summary>
    public static readonly NumberFieldInformation DisplayDc1 = Number(CalculationField.Dc1, 0, 100);
    public static readonly NumberFieldInformation DisplayDc2 = Number(CalculationField.Dc2, 0, 100);
    public static readonly NumberFieldInformation DisplayLambdaD = ReadOnlyNumber(CalculationField.LambdaD);
    public static readonly NumberFieldInformation DisplayLambdaD1 = Number(CalculationField.LambdaD1, PfhdLimits.MinStepSize, 1e-4);
    public static readonly NumberFieldInformation DisplayLambdaD2 = Number(CalculationField.LambdaD2, PfhdLimits.MinStepSize, 1e-4);
    public static readonly NumberFieldInformation DisplayMaxServiceLifeTimeT1Channel1 = Number(CalculationField.MaxServiceLifeTimeT1Channel1, 1, 100);
    public static readonly NumberFieldInformation DisplayMaxServiceLifeTimeT1Channel2 = Number(CalculationField.MaxServiceLifeTimeT1Channel2, 1, 100);
    public static readonly NumberFieldInformation DisplayMttfd = ReadOnlyNumber(CalculationField.Mttfd);
    public static readonly NumberFieldInformation DisplayMttfd1 = Number(CalculationField.Mttfd1, 1, 999000000000);
    public static readonly NumberFieldInformation DisplayMttfd2 = Number(CalculationField.Mttfd2, 1, 999000000000);
    public static readonly NumberFieldInformation DisplayPfhd = ReadOnlyNumber(CalculationField.Pfhd);
    public static readonly NumberFieldInformation DisplayPl = ReadOnlyNumber(CalculationField.Pl);
    public static readonly NumberFieldInformation DisplaySil = ReadOnlyNumber(CalculationField.Sil);
    public static readonly NumberFieldInformation DisplaySilCl = ReadOnlyNumber(CalculationField.SilCl);
    /// <summary>
    /// The test interval range of 1 to 9999999999 differs from the 1 to 999000000000 used by the
    /// MTTF-style fields, so the two ranges have to be changed separately.
    /// </summary>
    public static readonly NumberFieldInformation DisplayTestIntervallT2Channel1 = Number(CalculationField.TestIntervallT2Channel1, 1, 9999999999);
    public static readonly NumberFieldInformation DisplayTestIntervallT2Channel2 = Number(CalculationField.TestIntervallT2Channel2, 1, 9999999999);
    public static readonly NumberFieldInformation DisplayWearRelatedServiceLife = ReadOnlyNumber(CalculationField.WearRelatedServiceLife);
    public static readonly NumberFieldInformation LambdaD = Number(CalculationField.LambdaD, PfhdLimits.MinStepSize, 1e-4);
    public static readonly NumberFieldInformation MaxServiceLifeTimeT1Channel1 = Number(CalculationField.MaxServiceLifeTimeT1Channel1, 1, 100);
    public static readonly NumberFieldInformation Mtbf = Number(CalculationField.Mtbf, 1, 999000000000);
    public static readonly NumberFieldInformation Mttf = Number(CalculationField.Mttf, 1, 999000000000);
    public static readonly NumberFieldInformation Mttfd = Number(CalculationField.Mttfd, 1, 999000000000);
    public static readonly FieldInformation MttfdTestingChannel = List(CalculationField.MttfdTestingChannel, new[] { TestingChannelMttfd.Smaller50, TestingChannelMttfd.GreaterOrEqual50 });
    /// <summary>
    /// Pfhd and the LambdaD fields share the lower bound PfhdLimits.MinStepSize and the upper bound
    /// 1e-4. That upper bound equals the PlA ceiling in PfhdLimits.PlMaxLimits.
    /// </summary>
    public static readonly NumberFieldInformation Pfhd = Number(CalculationField.Pfhd, PfhdLimits.MinStepSize, 1e-4);
    /// <summary>
    /// The choices leave out PerformanceLevel.None, matching the keys of the PfhdLimits maps; the
    /// Sil list below likewise leaves out SafetyIntegrityLevel.None.
    /// </summary>
    public static readonly FieldInformation Pl = List(CalculationField.Pl, new[] { PerformanceLevel.PlA, PerformanceLevel.PlB, PerformanceLevel.PlC, PerformanceLevel.PlD, PerformanceLevel.PlE });
    /// <summary>
    /// Percent starts at 1, not 0, so this ratio has 1 as its lowest allowed value.
    /// </summary>
    public static readonly NumberFieldInformation RatioOfDangerousFailures = Percent(CalculationField.RatioOfDangerousFailures);
    public static readonly FieldInformation SafeStateViaTestingChannel = List(CalculationField.SafeStateViaTestingChannel, new[] { SafeState.Yes, SafeState.No });
    public static readonly FieldInformation Sil = List(CalculationField.Sil, new[] { SafetyIntegrityLevel.Sil1, SafetyIntegrityLevel.Sil2, SafetyIntegrityLevel.Sil3 });
    public static readonly NumberFieldInformation TestIntervallT2Channel1 = Number(CalculationField.TestIntervallT2Channel1, 1, 9999999999);
    public static readonly FieldInformation WellTriedComponents = Boolean(CalculationField.WellTriedComponents);

    /// <summary>
    /// Builds a new list descriptor on each call. A OneChannel architecture offers only Yes and No.
    /// Every other ArchitectureIec value falls to the default arm, which adds EmergencyStop and
    /// PositionSwitch between Yes and No.
    /// </summary>
    public static FieldInformation ArchitecturalConstraints(ArchitectureIec architecture)
    {
        var list = architecture switch
                   {
                       ArchitectureIec.OneChannel => new[] { Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation.ArchitecturalConstraints.Yes, Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation.ArchitecturalConstraints.No },
                       _ => new[] { Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation.ArchitecturalConstraints.Yes, Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation.ArchitecturalConstraints.EmergencyStop, Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation.ArchitecturalConstraints.PositionSwitch, Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation.ArchitecturalConstraints.No }
                   };
        return List(CalculationField.ArchitecturalConstraints, list);
    }

    /// <summary>
    /// Boolean descriptors are never read-only.
    /// </summary>
    private static BooleanFieldInformation Boolean(CalculationField field) => new(field, false);

    /// <summary>
    /// The default argument yields the generic Dc field. Pass another CalculationField to get the
    /// same editable 0 to 100 range for that field.
    /// </summary>
    public static FieldInformation Dc(CalculationField field = CalculationField.Dc) => Number(field, 0, 100);

    /// <summary>
    /// Cast&lt;object&gt; boxes the enum values so that one ListFieldInformation type can hold
    /// choices from any enum. Cast is deferred, so the array is read only when the sequence is
    /// enumerated.
    /// </summary>
    private static ListFieldInformation List<TItem>(CalculationField field, IEnumerable<TItem> values) =>
        new(field, false, values.Cast<object>());

    private static NumberFieldInformation Number(CalculationField field, double min, double max) => new(field, false, min, max);
    private static NumberFieldInformation Percent(CalculationField field) => Number(field, 1, 100);

    /// <summary>
    /// Read-only numbers carry NaN for both bounds. Every ordered comparison with NaN is false, so
    /// these descriptors have no usable range.
    /// </summary>
    private static NumberFieldInformation ReadOnlyNumber(CalculationField field) => new(field, true, double.NaN, double.NaN);
}
