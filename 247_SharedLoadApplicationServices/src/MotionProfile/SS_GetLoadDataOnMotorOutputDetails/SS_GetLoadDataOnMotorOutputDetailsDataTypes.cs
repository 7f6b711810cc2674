/*
 * Defines the input and result of the service that reports load data on the motor output, segment
 * by segment. The input adds nothing of its own: it hands the calculator, load cycle data,
 * transmission, mechanical system definition and motor data to its base and leaves equality to it.
 * The result wraps a list of segment load data and takes its equality and hash from that list
 * alone. Both Clone methods keep a null member null instead of cloning it.
 */
using System;
using System.Collections.Generic;

using Shared.Load.ApplicationServices.MotionProfile.Commons;
using Shared.Load.DomainModel;
using Shared.Load.DomainModel.LoadCycle.DomainObjects;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects.Transmissions;
using Shared.Load.DomainModel.MotionProfile;
using Shared.Load.DomainServices.Interfaces;
using Shared.Common.DomainModel.Commons.Printing.MeasurementPoints;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;

namespace Shared.Load.ApplicationServices.MotionProfile.SS_GetLoadDataOnMotorOutputDetails;

public sealed class GetLoadDataOnMotorOutputDetailsInput : GetLoadDataBaseInputs, ICloneable<GetLoadDataOnMotorOutputDetailsInput>, IEquatable<GetLoadDataOnMotorOutputDetailsInput>
{
    /// <summary>
    /// Passes all five parts to the base unchanged; none is checked for null here.
    /// </summary>
    public GetLoadDataOnMotorOutputDetailsInput(
        IMechanicalSystemCalculator mechanicalSystemCalculator,
        LoadCycleData loadCycleDataFromMotionProfile,
        Transmission transmission,
        MechanicalSystemDefinition mechanicalSystemDefinition,
        IMotorDataForMotionProfile motorData) : base(mechanicalSystemCalculator,
                                                     loadCycleDataFromMotionProfile,
                                                     transmission,
                                                     mechanicalSystemDefinition,
                                                     motorData) { }

    public bool Equals(GetLoadDataOnMotorOutputDetailsInput other)
    {
        // Defers wholly to the base comparison, so two inputs are equal exactly when the base says
        // so.
        return base.Equals(other);
    }

    public GetLoadDataOnMotorOutputDetailsInput Clone()
    {
        // Each part is copied through its own Clone; the ?. operator keeps a null part null, so
        // the copy has the same gaps as the source.
        return new GetLoadDataOnMotorOutputDetailsInput(
                                                        MechanicalSystemCalculator?.Clone(),
                                                        LoadCycleDataFromMotionProfile?.Clone(),
                                                        Transmission?.Clone(),
                                                        MechanicalSystemDefinition?.Clone(),
                                                        MotorData?.Clone()
        );
    }
}

public sealed class GetLoadDataOnMotorOutputDetailsResult : EqualityComparerBase<GetLoadDataOnMotorOutputDetailsResult>, ICloneable<GetLoadDataOnMotorOutputDetailsResult>, IEquatable<GetLoadDataOnMotorOutputDetailsResult>
{
    /// <summary>
    /// Holds the list reference passed to the constructor; anyone who changes that list changes
    /// this result.
    /// </summary>
    public List<SegmentLoadDataOnMotorOutput> LoadDataOnMotorOutputSegments { get; }

    public GetLoadDataOnMotorOutputDetailsResult(List<SegmentLoadDataOnMotorOutput> loadDataOnMotorOutputSegments)
    {
        LoadDataOnMotorOutputSegments = loadDataOnMotorOutputSegments;
    }

    public GetLoadDataOnMotorOutputDetailsResult Clone()
    {
        List<SegmentLoadDataOnMotorOutput> loadDataOnMotorOutputSegments = null;
        // A null list stays null; otherwise the copy gets the list that CloneList returns.
        if (LoadDataOnMotorOutputSegments != null) { loadDataOnMotorOutputSegments = LoadDataOnMotorOutputSegments.CloneList(); }
        return new GetLoadDataOnMotorOutputDetailsResult(loadDataOnMotorOutputSegments);
    }

    public override bool Equals(object obj)
    {
        // The as cast gives null for any object of another type, and that null goes on to the
        // typed Equals.
        return Equals(obj as GetLoadDataOnMotorOutputDetailsResult);
    }

    public bool Equals(GetLoadDataOnMotorOutputDetailsResult other)
    {
        // Reading other's list does not throw when other is null, because ?. passes a null list on
        // instead.
        return LoadDataOnMotorOutputSegments.SequenceEqualSafe(other?.LoadDataOnMotorOutputSegments);
    }

    public override int GetHashCode()
    {
        // The hash comes only from the segment list, the same state Equals compares.
        return HashCode.Combine(LoadDataOnMotorOutputSegments.GetEnumerableHashCode());
    }
}
