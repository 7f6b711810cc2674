/*
 * Picks the field descriptors a subsystem needs by routing to the ISO or IEC field tables. The
 * overload taking ArchitectureIso goes to RelevantIsoFields, and the one taking ArchitectureIec
 * goes to RelevantIecFields, so the type of the architecture argument alone decides which table is
 * used.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation.Fields;

public static class RelevantFields
{
    public static IEnumerable<FieldInformation>
        For(SubsystemType subsystem, CalculationFaultrate calculationFaultRate, ArchitectureIso architecture, PerformanceLevel pl = PerformanceLevel.None)
    {
        // An unset fault-rate method or subsystem yields an empty sequence rather than an error.
        // Subsystem values other than Detection, Evaluation and Reaction also fall to the empty
        // default arm.
        if (calculationFaultRate == CalculationFaultrate.None || subsystem == SubsystemType.None)
            return Enumerable.Empty<FieldInformation>();

        return subsystem switch
               {
                   SubsystemType.Detection => RelevantIsoFields.ForDetectionWith(calculationFaultRate, architecture, pl),
                   SubsystemType.Evaluation => RelevantIsoFields.ForEvaluationWith(calculationFaultRate, architecture, pl),
                   SubsystemType.Reaction => RelevantIsoFields.ForReactionWith(calculationFaultRate, architecture, pl),
                   _ => Enumerable.Empty<FieldInformation>()
               };
    }

    /// <summary>
    /// Also takes dc, which only the Detection and Reaction branches pass on; the Evaluation branch
    /// never receives it. sil defaults to None when omitted.
    /// </summary>
    public static IEnumerable<FieldInformation> For(SubsystemType subsystem, CalculationFaultrate calculationFaultRate, ArchitectureIec architecture, int dc, SafetyIntegrityLevel sil = SafetyIntegrityLevel.None)
    {
        if (calculationFaultRate == CalculationFaultrate.None || subsystem == SubsystemType.None)
            return Enumerable.Empty<FieldInformation>();

        return subsystem switch
               {
                   SubsystemType.Detection => RelevantIecFields.ForDetectionWith(calculationFaultRate, architecture, dc, sil),
                   SubsystemType.Evaluation => RelevantIecFields.ForEvaluationWith(calculationFaultRate, architecture, sil),
                   SubsystemType.Reaction => RelevantIecFields.ForReactionWith(calculationFaultRate, architecture, dc, sil),
                   _ => Enumerable.Empty<FieldInformation>()
               };
    }

    /// <summary>
    /// Two-channel fields are delegated directly, without the None checks of the For overloads. The
    /// IEC variant depends on the subsystem, while the ISO variant takes no arguments.
    /// </summary>
    public static IEnumerable<FieldInformation> ForTwoChannelsIec(SubsystemType subsystem) =>
        RelevantIecFields.ForTwoChannels(subsystem);

    public static IEnumerable<FieldInformation> ForTwoChannelsIso() =>
        RelevantIsoFields.ForTwoChannels();
}
