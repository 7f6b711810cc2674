/*
 * Holds one axis's assignment state for a control unit, extending the base assignment info with
 * control mode, performance, module, safety and validity data. Whether the axis can be assigned
 * combines the base check with motor module presence, CUA presence, or a combi construction read
 * from the converter data. Equality and hashing cover the base state plus the axis fields, and
 * Clone builds an independent instance field by field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.CE.DomainModel.Assignment;
using Shared.CE.DomainServices.Interfaces;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.CE.DomainServices.Assignment;

public sealed class ControlUnitAxisAssignmentInfo : ControlUnitAssignmentInfo, IEquatable<ControlUnitAxisAssignmentInfo>, ICloneable<ControlUnitAxisAssignmentInfo>
{
    public ControlMode? ControlMode { get; set; }

    public Performance Performance { get; set; }

    /// <summary>
    /// Only this class reads this value, through TypeOfConstruction and Clone. Leaving it null
    /// makes TypeOfConstruction report Unknown.
    /// </summary>
    public IConverterDataForControlUnit ConverterData { private get; set; }

    public IEnumerable<string> ModuleTextIds { get; set; }

    public bool HasMotorModule { get; set; }

    public bool IsDoubleMotorModule { get; set; }

    public TypeOfConstruction TypeOfConstruction
    {
        // A null ConverterData makes the conditional call yield null, so the coalesce falls back
        // to Unknown instead of throwing.
        get { return ConverterData?.GetTypeOfConstruction() ?? Shared.Common.DomainModel.Commons.Enums.TypeOfConstruction.Unknown; }
    }

    public AxisDriveType DriveType { get; set; }

    public SafetyFunctions SafetyFunctions { get; set; }

    public override bool IsAssignable
    {
        get { return GetIsAssignable(); }
    }

    /// <summary>
    /// The base rule acts as a gate: if it refuses, no axis flag can override it.
    /// </summary>
    private bool GetIsAssignable()
    {
        if (!base.IsAssignable)
        {
            return false;
        }

        // Any one of the three conditions is enough. For example, with the base assignable, no
        // motor module and no CUA, a combi construction still returns true.
        return HasMotorModule || HasCua || TypeOfConstruction.IsCombi();
    }

    public bool HasCua { get; set; }

    public bool ControlModeValid { get; set; }
    public bool PulseFrequencyValid { get; set; }
    public bool IsAttachedToDCLink { get; set; }
    public string ConnectedAxisId { get; set; }

    public bool
        IsPerformanceCombinationCorrect
    {
        get;
        set;
    }

    public bool CurrentControllerCycleClockValid { get; set; }

    public bool OutputFrequencyAtMaxSpeedValid { get; set; }

    public string AssignedLineModuleId { get; set; }

    public CombiSlotType? CombiSlotType { get; set; }

    public override bool Equals(object obj)
    {
        // An object of another type becomes null through the cast and so compares as unequal.
        return Equals(obj as ControlUnitAxisAssignmentInfo);
    }

    public bool Equals(ControlUnitAxisAssignmentInfo other)
    {
        // ConverterData is compared only through the derived TypeOfConstruction. Two instances
        // with different converter data but the same construction type therefore count as equal.
        return other != null &&
               base.Equals(other) &&
               ControlMode == other.ControlMode &&
               Performance == other.Performance &&
               ModuleTextIds.SequenceEqualSafe(other.ModuleTextIds) &&
               HasMotorModule == other.HasMotorModule &&
               IsDoubleMotorModule == other.IsDoubleMotorModule &&
               DriveType == other.DriveType &&
               SafetyFunctions == other.SafetyFunctions &&
               HasCua == other.HasCua &&
               ControlModeValid == other.ControlModeValid &&
               PulseFrequencyValid == other.PulseFrequencyValid &&
               IsAttachedToDCLink == other.IsAttachedToDCLink &&
               ConnectedAxisId == other.ConnectedAxisId &&
               IsPerformanceCombinationCorrect == other.IsPerformanceCombinationCorrect &&
               CurrentControllerCycleClockValid == other.CurrentControllerCycleClockValid &&
               OutputFrequencyAtMaxSpeedValid == other.OutputFrequencyAtMaxSpeedValid &&
               AssignedLineModuleId == other.AssignedLineModuleId &&
               CombiSlotType == other.CombiSlotType &&
               TypeOfConstruction == other.TypeOfConstruction;
    }

    public override int GetHashCode()
    {
        // The hash uses the same fields as Equals, with the module text list hashed by content.
        // This keeps equal instances on equal hash codes; add any new field to both members.
        var hash = new HashCode();
        hash.Add(base.GetHashCode());
        hash.Add(ControlMode);
        hash.Add(Performance);
        hash.Add(ModuleTextIds.GetEnumerableHashCode());
        hash.Add(HasMotorModule);
        hash.Add(IsDoubleMotorModule);
        hash.Add(DriveType);
        hash.Add(SafetyFunctions);
        hash.Add(ControlModeValid);
        hash.Add(PulseFrequencyValid);
        hash.Add(HasCua);
        hash.Add(IsAttachedToDCLink);
        hash.Add(ConnectedAxisId);
        hash.Add(IsPerformanceCombinationCorrect);
        hash.Add(CurrentControllerCycleClockValid);
        hash.Add(OutputFrequencyAtMaxSpeedValid);
        hash.Add(AssignedLineModuleId);
        hash.Add(CombiSlotType);
        hash.Add(TypeOfConstruction);
        return hash.ToHashCode();
    }

    /// <summary>
    /// Value-type and enum fields are copied directly. Reference members are cloned through their
    /// own helpers, and null members stay null. ModuleTextIds is materialized into an array, so the
    /// copy does not share a lazily evaluated sequence with the source. ConverterData is read
    /// through its private getter here, so the copy keeps the same construction type.
    /// </summary>
    public override ControlUnitAxisAssignmentInfo Clone()
    {
        var controlUnitAssignmentInfo = new ControlUnitAxisAssignmentInfo
        {
            AssignedItemId = (string)AssignedItemId?.Clone(),
            AssignedItemName = (string)AssignedItemName?.Clone(),
            ConnectedAxisId = (string)ConnectedAxisId?.Clone(),
            ControlMode = ControlMode,
            ControlModeValid = ControlModeValid,
            PulseFrequencyValid = PulseFrequencyValid,
            CurrentControllerCycleClockValid = CurrentControllerCycleClockValid,
            DriveType = DriveType,
            SafetyFunctions = SafetyFunctions,
            GroupingInfo = GroupingInfo?.Clone(),
            HasMotorModule = HasMotorModule,
            IsAssignedToAnotherCu = IsAssignedToAnotherCu,
            HasCua = HasCua,
            IsAttachedToDCLink = IsAttachedToDCLink,
            IsDoubleMotorModule = IsDoubleMotorModule,
            IsPerformanceCombinationCorrect = IsPerformanceCombinationCorrect,
            IsReassignable = IsReassignable,
            ModuleTextIds = ModuleTextIds.CloneEnumerable(x => (string)x.Clone())?.ToArray(),
            OutputFrequencyAtMaxSpeedValid = OutputFrequencyAtMaxSpeedValid,
            ParentControlUnit = (string)ParentControlUnit?.Clone(),
            Performance = Performance.CloneSafe(),
            AssignedLineModuleId = (string)AssignedLineModuleId?.Clone(),
            CombiSlotType = CombiSlotType,
            IsOutOfControlUnitScope = IsOutOfControlUnitScope,
            IsSeparatedCombi = IsSeparatedCombi,
            ConverterData = ConverterData?.Clone(),
            IsCompatibleWithCuGeneration = IsCompatibleWithCuGeneration,
            OrderNumber = (string)OrderNumber?.Clone()
        };
        return controlUnitAssignmentInfo;
    }

    /// <summary>
    /// The explicit interface implementation forwards to the public Clone, so callers that hold the
    /// interface receive the same deep copy.
    /// </summary>
    ControlUnitAxisAssignmentInfo
        ICloneable<ControlUnitAxisAssignmentInfo>.Clone()
    {
        return Clone();
    }
}
