/*
 * Decides which input and result fields are shown, and in what order, for an ISO calculation.
 * ForDetectionWith, ForEvaluationWith and ForReactionWith each switch on the fault-rate kind and
 * pick a builder. The Pl builders use the performance level and ignore the architecture. Every
 * other kind needs an architecture other than None, and otherwise gets an empty list. The chosen
 * builder's output goes through ConcatCommonResultFields, which puts a display field before an
 * editable CcfPoints field and appends the Pfhd and PL display fields. All lists are lazy
 * iterators built from RelevantFieldInstances members, and nothing is kept between calls.
 */
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation.Fields;

/// <summary>
/// All members are static and keep no state, so each result depends only on the arguments given.
/// </summary>
internal static class RelevantIsoFields
{
	/// <summary>
	/// Any architecture is accepted for Pl. Every other kind with architecture None falls to the
	/// empty default, which gets no display fields at all. For example, B10 with Cat3 yields B10,
	/// RatioOfDangerousFailures, TestIntervallT2Channel1, MaxServiceLifeTimeT1Channel1, Dc,
	/// CcfPoints (preceded by DisplayCcfPoints when editable), DisplayWearRelatedServiceLife,
	/// DisplayB10D, DisplayMttfd, DisplayPfhd, DisplayPl.
	/// </summary>
	public static IEnumerable<FieldInformation> ForDetectionWith(CalculationFaultrate calculationFaultRate, ArchitectureIso architecture, PerformanceLevel pl) =>
		calculationFaultRate switch
		{
			CalculationFaultrate.Pl => ConcatCommonResultFields(DetectPl(pl)),
			CalculationFaultrate.B10 when architecture is not ArchitectureIso.None => ConcatCommonResultFields(DetectB10(architecture)),
			CalculationFaultrate.B10D when architecture is not ArchitectureIso.None => ConcatCommonResultFields(DetectB10D(architecture)),
			CalculationFaultrate.Mttf when architecture is not ArchitectureIso.None => ConcatCommonResultFields(DetectMttf(architecture)),
			CalculationFaultrate.Mttfd when architecture is not ArchitectureIso.None => ConcatCommonResultFields(DetectMttfd(architecture)),
			CalculationFaultrate.Mtbf when architecture is not ArchitectureIso.None => ConcatCommonResultFields(DetectMtbf(architecture)),
			CalculationFaultrate.LambdaD when architecture is not ArchitectureIso.None => ConcatCommonResultFields(DetectLambdaD(architecture)),
			_ => []
		};

	/// <summary>
	/// This has the same dispatch shape as detection. Here Mtbf, Mttf and Mttfd share
	/// CommonMttfEvaluationFields, and B10 and B10D share CommonB10EvaluationFields.
	/// </summary>
	public static IEnumerable<FieldInformation> ForEvaluationWith(CalculationFaultrate calculationFaultRate, ArchitectureIso architecture, PerformanceLevel pl) =>
		calculationFaultRate switch
		{
			CalculationFaultrate.Pl => ConcatCommonResultFields(EvaluatePl(pl)),
			CalculationFaultrate.B10 when architecture is not ArchitectureIso.None => ConcatCommonResultFields(EvaluateB10(architecture)),
			CalculationFaultrate.B10D when architecture is not ArchitectureIso.None => ConcatCommonResultFields(EvaluateB10D(architecture)),
			CalculationFaultrate.Mttf when architecture is not ArchitectureIso.None => ConcatCommonResultFields(EvaluateMttf(architecture)),
			CalculationFaultrate.Mttfd when architecture is not ArchitectureIso.None => ConcatCommonResultFields(EvaluateMttfd(architecture)),
			CalculationFaultrate.Mtbf when architecture is not ArchitectureIso.None => ConcatCommonResultFields(EvaluateMtbf(architecture)),
			CalculationFaultrate.LambdaD when architecture is not ArchitectureIso.None => ConcatCommonResultFields(EvaluateLambdaD(architecture)),
			_ => []
		};

	/// <summary>
	/// This differs from the other two entry points only for Cat2. There, every non-Pl reaction
	/// list also carries MttfdTestingChannel and SafeStateViaTestingChannel right after CcfPoints.
	/// </summary>
	public static IEnumerable<FieldInformation> ForReactionWith(CalculationFaultrate calculationFaultRate, ArchitectureIso architecture, PerformanceLevel pl) =>
		calculationFaultRate switch
		{
			CalculationFaultrate.Pl => ConcatCommonResultFields(ReactPl(pl)),
			CalculationFaultrate.B10 when architecture is not ArchitectureIso.None => ConcatCommonResultFields(ReactB10(architecture)),
			CalculationFaultrate.B10D when architecture is not ArchitectureIso.None => ConcatCommonResultFields(ReactB10D(architecture)),
			CalculationFaultrate.Mttf when architecture is not ArchitectureIso.None => ConcatCommonResultFields(ReactMttf(architecture)),
			CalculationFaultrate.Mttfd when architecture is not ArchitectureIso.None => ConcatCommonResultFields(ReactMttfd(architecture)),
			CalculationFaultrate.Mtbf when architecture is not ArchitectureIso.None => ConcatCommonResultFields(ReactMtbf(architecture)),
			CalculationFaultrate.LambdaD when architecture is not ArchitectureIso.None => ConcatCommonResultFields(ReactLambdaD(architecture)),
			_ => []
		};

	/// <summary>
	/// This fixed list skips ConcatCommonResultFields, so DisplayPfhd and DisplayPl are yielded
	/// directly here, and no DisplayCcfPoints is inserted.
	/// </summary>
	public static IEnumerable<FieldInformation> ForTwoChannels()
	{
		yield return RelevantFieldInstances.ArchitectureIso;

		yield return RelevantFieldInstances.DisplayDc1;
		yield return RelevantFieldInstances.DisplayDc2;
		yield return RelevantFieldInstances.DisplayDc;
		yield return RelevantFieldInstances.CcfPoints;

		yield return RelevantFieldInstances.DisplayMttfd1;
		yield return RelevantFieldInstances.DisplayMttfd2;
		yield return RelevantFieldInstances.DisplayMttfd;

		yield return RelevantFieldInstances.DisplayPfhd;
		yield return RelevantFieldInstances.DisplayPl;
	}

	/// <summary>
	/// Dc and CcfPoints are added only for Cat2, Cat3 and Cat4. For CatB and Cat1 the list goes
	/// straight from the service-life field to the display fields.
	/// </summary>
	private static IEnumerable<FieldInformation> CommonB10DetectionFields(ArchitectureIso architecture)
	{
		yield return RelevantFieldInstances.TestIntervallT2Channel1;
		yield return RelevantFieldInstances.MaxServiceLifeTimeT1Channel1;
		if (architecture is ArchitectureIso.Cat2 or ArchitectureIso.Cat3 or ArchitectureIso.Cat4)
		{
			yield return RelevantFieldInstances.Dc(CalculationField.Dc);
			yield return RelevantFieldInstances.CcfPoints;
		}

		yield return RelevantFieldInstances.DisplayWearRelatedServiceLife;
		yield return RelevantFieldInstances.DisplayB10D;
		yield return RelevantFieldInstances.DisplayMttfd;
	}

	/// <summary>
	/// The content and order match the detection variant. EvaluateB10 and EvaluateB10D both use it
	/// after their own leading fields.
	/// </summary>
	private static IEnumerable<FieldInformation> CommonB10EvaluationFields(ArchitectureIso architecture)
	{
		yield return RelevantFieldInstances.TestIntervallT2Channel1;
		yield return RelevantFieldInstances.MaxServiceLifeTimeT1Channel1;
		if (architecture is ArchitectureIso.Cat2 or ArchitectureIso.Cat3 or ArchitectureIso.Cat4)
		{
			yield return RelevantFieldInstances.Dc(CalculationField.Dc);
			yield return RelevantFieldInstances.CcfPoints;
		}

		yield return RelevantFieldInstances.DisplayWearRelatedServiceLife;
		yield return RelevantFieldInstances.DisplayB10D;
		yield return RelevantFieldInstances.DisplayMttfd;
	}

	/// <summary>
	/// This is the B10 list with an extra test-channel pair for Cat2. For Cat3 and Cat4 it matches
	/// CommonB10DetectionFields.
	/// </summary>
	private static IEnumerable<FieldInformation> CommonB10ReactionFields(ArchitectureIso architecture)
	{
		yield return RelevantFieldInstances.TestIntervallT2Channel1;
		yield return RelevantFieldInstances.MaxServiceLifeTimeT1Channel1;

		if (architecture is ArchitectureIso.Cat2 or ArchitectureIso.Cat3 or ArchitectureIso.Cat4)
		{
			yield return RelevantFieldInstances.Dc(CalculationField.Dc);
			yield return RelevantFieldInstances.CcfPoints;

			// Only Cat2 has Test Channel
			if (architecture == ArchitectureIso.Cat2)
			{
				// These follow CcfPoints, so DisplayCcfPoints, which is inserted before CcfPoints,
				// does not split the Dc and CcfPoints pair from them.
				yield return RelevantFieldInstances.MttfdTestingChannel;
				yield return RelevantFieldInstances.SafeStateViaTestingChannel;
			}
		}

		yield return RelevantFieldInstances.DisplayWearRelatedServiceLife;
		yield return RelevantFieldInstances.DisplayB10D;
		yield return RelevantFieldInstances.DisplayMttfd;
	}

	/// <summary>
	/// Unlike the B10 lists, this has no test interval and no wear-related service life or B10D
	/// display fields. It ends with DisplayMttfd only.
	/// </summary>
	private static IEnumerable<FieldInformation> CommonMttfEvaluationFields(ArchitectureIso architecture)
	{
		yield return RelevantFieldInstances.MaxServiceLifeTimeT1Channel1;

		if (architecture is ArchitectureIso.Cat2 or ArchitectureIso.Cat3 or ArchitectureIso.Cat4)
		{
			yield return RelevantFieldInstances.Dc(CalculationField.Dc);
			yield return RelevantFieldInstances.CcfPoints;
		}

		yield return RelevantFieldInstances.DisplayMttfd;
	}

	/// <summary>
	/// This is the reaction counterpart of CommonMttfEvaluationFields, shared by ReactMtbf,
	/// ReactMttf and ReactMttfd. Only Cat2 adds the test-channel pair.
	/// </summary>
	private static IEnumerable<FieldInformation> CommonMttfReactionFields(ArchitectureIso architecture)
	{
		yield return RelevantFieldInstances.MaxServiceLifeTimeT1Channel1;

		if (architecture is ArchitectureIso.Cat2 or ArchitectureIso.Cat3 or ArchitectureIso.Cat4)
		{
			yield return RelevantFieldInstances.Dc(CalculationField.Dc);
			yield return RelevantFieldInstances.CcfPoints;

			// Only Cat2 has Test Channel
			if (architecture == ArchitectureIso.Cat2)
			{
				yield return RelevantFieldInstances.MttfdTestingChannel;
				yield return RelevantFieldInstances.SafeStateViaTestingChannel;
			}
		}

		yield return RelevantFieldInstances.DisplayMttfd;
	}

	// Common final fields that all methods use
	private static IEnumerable<FieldInformation> ConcatCommonResultFields(IEnumerable<FieldInformation> fields)
	{
		// The input order is kept and every input field is passed through, so the builders alone
		// decide the sequence.
		foreach (FieldInformation field in fields)
		{
			// Only a CcfPoints field that is not read-only gets DisplayCcfPoints placed
			// immediately before it, for example "Dc, DisplayCcfPoints, CcfPoints". A read-only
			// CcfPoints field passes through alone.
			if (field.Field is CalculationField.CcfPoints && field.ReadOnly is false)
			{
				yield return RelevantFieldInstances.DisplayCcfPoints;
			}

			yield return field;
		}

		// These are appended after all builder fields, so every non-empty entry-point result ends
		// with DisplayPfhd then DisplayPl.
		yield return RelevantFieldInstances.DisplayPfhd;
		yield return RelevantFieldInstances.DisplayPl;
	}

	// Detection-specific field methods
	private static IEnumerable<FieldInformation> DetectB10(ArchitectureIso architecture)
	{
		// The B10 input is paired with RatioOfDangerousFailures, whereas DetectB10D starts with
		// B10D alone. Both then share the common B10 detection tail.
		yield return RelevantFieldInstances.B10;
		yield return RelevantFieldInstances.RatioOfDangerousFailures;
		foreach (FieldInformation field in CommonB10DetectionFields(architecture))
			yield return field;
	}

	private static IEnumerable<FieldInformation> DetectB10D(ArchitectureIso architecture)
	{
		yield return RelevantFieldInstances.B10D;
		foreach (FieldInformation field in CommonB10DetectionFields(architecture))
			yield return field;
	}

	private static IEnumerable<FieldInformation> DetectLambdaD(ArchitectureIso architecture)
	{
		// LambdaD takes neither RatioOfDangerousFailures nor a test interval. The rest follows the
		// same category rule for Dc and CcfPoints.
		yield return RelevantFieldInstances.LambdaD;
		yield return RelevantFieldInstances.MaxServiceLifeTimeT1Channel1;
		if (architecture is ArchitectureIso.Cat2 or ArchitectureIso.Cat3 or ArchitectureIso.Cat4)
		{
			yield return RelevantFieldInstances.Dc(CalculationField.Dc);
			yield return RelevantFieldInstances.CcfPoints;
		}

		yield return RelevantFieldInstances.DisplayMttfd;
	}

	private static IEnumerable<FieldInformation> DetectMtbf(ArchitectureIso architecture)
	{
		// Mtbf, like Mttf and B10, is followed by RatioOfDangerousFailures. The Mttfd and LambdaD
		// builders leave it out.
		yield return RelevantFieldInstances.Mtbf;
		yield return RelevantFieldInstances.RatioOfDangerousFailures;
		yield return RelevantFieldInstances.MaxServiceLifeTimeT1Channel1;
		if (architecture is ArchitectureIso.Cat2 or ArchitectureIso.Cat3 or ArchitectureIso.Cat4)
		{
			yield return RelevantFieldInstances.Dc(CalculationField.Dc);
			yield return RelevantFieldInstances.CcfPoints;
		}

		yield return RelevantFieldInstances.DisplayMttfd;
	}

	private static IEnumerable<FieldInformation> DetectMttf(ArchitectureIso architecture)
	{
		yield return RelevantFieldInstances.Mttf;
		yield return RelevantFieldInstances.RatioOfDangerousFailures;
		yield return RelevantFieldInstances.MaxServiceLifeTimeT1Channel1;
		if (architecture is ArchitectureIso.Cat2 or ArchitectureIso.Cat3 or ArchitectureIso.Cat4)
		{
			yield return RelevantFieldInstances.Dc(CalculationField.Dc);
			yield return RelevantFieldInstances.CcfPoints;
		}

		yield return RelevantFieldInstances.DisplayMttfd;
	}

	private static IEnumerable<FieldInformation> DetectMttfd(ArchitectureIso architecture)
	{
		// The Mttfd input needs no ratio field. After it come the service life, the Cat2 to Cat4
		// Dc and CcfPoints pair, and DisplayMttfd.
		yield return RelevantFieldInstances.Mttfd;
		yield return RelevantFieldInstances.MaxServiceLifeTimeT1Channel1;
		if (architecture is ArchitectureIso.Cat2 or ArchitectureIso.Cat3 or ArchitectureIso.Cat4)
		{
			yield return RelevantFieldInstances.Dc(CalculationField.Dc);
			yield return RelevantFieldInstances.CcfPoints;
		}

		yield return RelevantFieldInstances.DisplayMttfd;
	}

	private static IEnumerable<FieldInformation> DetectPl(PerformanceLevel pl)
	{
		// The architecture plays no part here. The Pfhd field's range comes from the performance
		// level through GetPfhdField.
		yield return RelevantFieldInstances.Pl;
		yield return GetPfhdField(pl);
		yield return RelevantFieldInstances.MaxServiceLifeTimeT1Channel1;
	}

	// Evaluation-specific field methods
	private static IEnumerable<FieldInformation> EvaluateB10(ArchitectureIso architecture)
	{
		// This yields the same leading pair as DetectB10, then the evaluation B10 tail.
		yield return RelevantFieldInstances.B10;
		yield return RelevantFieldInstances.RatioOfDangerousFailures;
		foreach (FieldInformation field in CommonB10EvaluationFields(architecture))
			yield return field;
	}

	private static IEnumerable<FieldInformation> EvaluateB10D(ArchitectureIso architecture)
	{
		yield return RelevantFieldInstances.B10D;
		foreach (FieldInformation field in CommonB10EvaluationFields(architecture))
			yield return field;
	}

	private static IEnumerable<FieldInformation> EvaluateLambdaD(ArchitectureIso architecture)
	{
		// This is the same sequence as DetectLambdaD, written out inline rather than through a
		// shared helper.
		yield return RelevantFieldInstances.LambdaD;
		yield return RelevantFieldInstances.MaxServiceLifeTimeT1Channel1;
		if (architecture is ArchitectureIso.Cat2 or ArchitectureIso.Cat3 or ArchitectureIso.Cat4)
		{
			yield return RelevantFieldInstances.Dc(CalculationField.Dc);
			yield return RelevantFieldInstances.CcfPoints;
		}

		yield return RelevantFieldInstances.DisplayMttfd;
	}

	private static IEnumerable<FieldInformation> EvaluateMtbf(ArchitectureIso architecture)
	{
		// The Mtbf input and the ratio lead, followed by CommonMttfEvaluationFields.
		yield return RelevantFieldInstances.Mtbf;
		yield return RelevantFieldInstances.RatioOfDangerousFailures;
		foreach (FieldInformation field in CommonMttfEvaluationFields(architecture))
			yield return field;
	}

	private static IEnumerable<FieldInformation> EvaluateMttf(ArchitectureIso architecture)
	{
		yield return RelevantFieldInstances.Mttf;
		yield return RelevantFieldInstances.RatioOfDangerousFailures;
		foreach (FieldInformation field in CommonMttfEvaluationFields(architecture))
			yield return field;
	}

	private static IEnumerable<FieldInformation> EvaluateMttfd(ArchitectureIso architecture)
	{
		yield return RelevantFieldInstances.Mttfd;
		foreach (FieldInformation field in CommonMttfEvaluationFields(architecture))
			yield return field;
	}

	private static IEnumerable<FieldInformation> EvaluatePl(PerformanceLevel pl)
	{
		// Unlike DetectPl, this one is reached through ForEvaluationWith. The fields and their
		// order are the same: Pl, the ranged Pfhd and the service life.
		yield return RelevantFieldInstances.Pl;
		yield return GetPfhdField(pl);
		yield return RelevantFieldInstances.MaxServiceLifeTimeT1Channel1;
	}

	// Reaction-specific field methods

	private static IEnumerable<FieldInformation> ReactB10(ArchitectureIso architecture)
	{
		// The B10 input and the ratio lead, then the reaction B10 tail, which adds the
		// test-channel pair for Cat2.
		yield return RelevantFieldInstances.B10;
		yield return RelevantFieldInstances.RatioOfDangerousFailures;
		foreach (FieldInformation field in CommonB10ReactionFields(architecture))
			yield return field;
	}

	private static IEnumerable<FieldInformation> ReactB10D(ArchitectureIso architecture)
	{
		yield return RelevantFieldInstances.B10D;
		foreach (FieldInformation field in CommonB10ReactionFields(architecture))
			yield return field;
	}

	private static IEnumerable<FieldInformation> ReactLambdaD(ArchitectureIso architecture)
	{
		// The Cat2 test-channel logic is repeated inline here because LambdaD has no shared
		// reaction helper.
		yield return RelevantFieldInstances.LambdaD;
		yield return RelevantFieldInstances.MaxServiceLifeTimeT1Channel1;
		if (architecture is ArchitectureIso.Cat2 or ArchitectureIso.Cat3 or ArchitectureIso.Cat4)
		{
			yield return RelevantFieldInstances.Dc(CalculationField.Dc);
			yield return RelevantFieldInstances.CcfPoints;

			// Only Cat2 has Test Channel
			if (architecture == ArchitectureIso.Cat2)
			{
				yield return RelevantFieldInstances.MttfdTestingChannel;
				yield return RelevantFieldInstances.SafeStateViaTestingChannel;
			}
		}

		yield return RelevantFieldInstances.DisplayMttfd;
	}

	private static IEnumerable<FieldInformation> ReactMtbf(ArchitectureIso architecture)
	{
		yield return RelevantFieldInstances.Mtbf;
		yield return RelevantFieldInstances.RatioOfDangerousFailures;
		foreach (FieldInformation field in CommonMttfReactionFields(architecture))
			yield return field;
	}

	private static IEnumerable<FieldInformation> ReactMttf(ArchitectureIso architecture)
	{
		yield return RelevantFieldInstances.Mttf;
		yield return RelevantFieldInstances.RatioOfDangerousFailures;
		foreach (FieldInformation field in CommonMttfReactionFields(architecture))
			yield return field;
	}

	private static IEnumerable<FieldInformation> ReactMttfd(ArchitectureIso architecture)
	{
		// This is Mttfd without a ratio, followed by CommonMttfReactionFields.
		yield return RelevantFieldInstances.Mttfd;
		foreach (FieldInformation field in CommonMttfReactionFields(architecture))
			yield return field;
	}

	private static IEnumerable<FieldInformation> ReactPl(PerformanceLevel pl)
	{
		// Test-channel fields are never added for Pl, even though the reaction lists for other
		// kinds add them for Cat2.
		yield return RelevantFieldInstances.Pl;
		yield return GetPfhdField(pl);
		yield return RelevantFieldInstances.MaxServiceLifeTimeT1Channel1;
	}

	/// <summary>
	/// For PerformanceLevel None or NotApplicable, the base Pfhd field is returned with no range.
	/// For any other level, its minimum and maximum are looked up in PfhdLimits.PlMinLimits and
	/// PlMaxLimits by that level and applied with WithRange.
	/// </summary>
	private static NumberFieldInformation GetPfhdField(PerformanceLevel pl) =>
		pl is not PerformanceLevel.None and not PerformanceLevel.NotApplicable
			? RelevantFieldInstances.Pfhd.WithRange(PfhdLimits.PlMinLimits[pl], PfhdLimits.PlMaxLimits[pl])
			: RelevantFieldInstances.Pfhd;
}
