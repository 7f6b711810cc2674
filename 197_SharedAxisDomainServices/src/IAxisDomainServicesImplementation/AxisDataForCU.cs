/*
 * Holds a mutable snapshot of one axis for the control unit side, with value semantics. Clone,
 * Equals and GetHashCode each walk the same set of properties. A property added to the class must
 * therefore be added to all three, or copies will lose it and equality will ignore it.
 */
using Shared.Axis.DomainServices.Interfaces;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Axis.DomainServices.IAxisDomainServicesImplementation;

public sealed class AxisDataForCU : IEquatable<AxisDataForCU>, ICloneable<AxisDataForCU>
{
    public string Id { get; set; }
    public string Name { get; set; }
    public MotorSolution MotorSolution { get; set; }
    public AxisDriveType DriveType { get; set; }
    public SafetyFunctions SafetyFunctions { get; set; }

    public bool HasMotor { get; set; }
    public bool HasMotorModule { get; set; }
    public bool IsDoubleMotorModule { get; set; }
    /// <summary>
    /// Nullable strings and enums are compared with ==, so null matches only null, and an empty
    /// string is a different value from null.
    /// </summary>
    public string? ConnectedAxisId { get; set; }
    public AxisType? AxisType { get; set; }

    //--------------------------------------------
    public ControlMode ControlMode { get; set; }
    /// <summary>
    /// Because the constructor sets this to an empty array, an instance that never sets it still
    /// clones, compares and hashes as having no supported modes.
    /// </summary>
    public IEnumerable<ControlMode> SupportedControlModes { get; set; }
    public bool ControlModeControlUnitError { get; set; }
    public string ControlUnitId { get; set; }


    //--------------------------------------------
    public StandardSupplySystem StandardSupplySystem { get; set; }
    public bool HasCua { get; set; }


    //--------------------------------------------
    public string AssignedLineModuleId { get; set; }


    //--------------------------------------------
    public CombiSlotType? CombiSlotType { get; set; }
    public string AssignedDcLinkId { get; set; }


    //--------------------------------------------
    public IFunctionModuleProvider? FunctionModuleProvider { get; set; }

    /// <summary>
    /// Null means no pulse frequency is chosen; the lifted == in Equals treats two nulls as equal
    /// and treats null as unequal to any number.
    /// </summary>
    public int? SelectedPulseFrequency { get; set; }
    public bool PulseFrequencyError { get; set; }
    public string CombiMotorModuleOrderNumber { get; set; }
    public bool IsGantry { get; set; }
    public bool IsMainSub { get; set; }

    public string? MotorModuleOrderNumber { get; set; }

    public AxisDataForCU()
    {
        SupportedControlModes = Array.Empty<ControlMode>();
    }

    /// <summary>
    /// Copies each property into a new instance. SupportedControlModes goes through CloneEnumerable
    /// with an identity selector, because ControlMode values need no deeper copy.
    /// FunctionModuleProvider is assigned as is, so the original and the clone share one provider
    /// object.
    /// </summary>
    public AxisDataForCU Clone()
    {
        return new AxisDataForCU()
        {
            Id = Id,
            Name = Name,
            MotorSolution = MotorSolution,
            DriveType = DriveType,
            SafetyFunctions = SafetyFunctions,
            HasMotor = HasMotor,
            HasMotorModule = HasMotorModule,
            IsDoubleMotorModule = IsDoubleMotorModule,
            ConnectedAxisId = ConnectedAxisId,
            AxisType = AxisType,
            ControlMode = ControlMode,
            SupportedControlModes = SupportedControlModes.CloneEnumerable(x => x),
            ControlModeControlUnitError = ControlModeControlUnitError,
            ControlUnitId = ControlUnitId,
            StandardSupplySystem = StandardSupplySystem,
            HasCua = HasCua,
            AssignedLineModuleId = AssignedLineModuleId,
            CombiSlotType = CombiSlotType,
            AssignedDcLinkId = AssignedDcLinkId,
            FunctionModuleProvider = FunctionModuleProvider,
            SelectedPulseFrequency = SelectedPulseFrequency,
            PulseFrequencyError = PulseFrequencyError,
            CombiMotorModuleOrderNumber = CombiMotorModuleOrderNumber,
            IsGantry = IsGantry,
            IsMainSub = IsMainSub,
            MotorModuleOrderNumber = MotorModuleOrderNumber
        };
    }

    /// <summary>
    /// Compares every property in turn and stops at the first difference. FunctionModuleProvider is
    /// compared with == on an interface type, which is reference equality. A clone therefore equals
    /// its original, but two separately created providers make the axes unequal. The modes go
    /// through SequenceEqualSafe instead of comparing the two sequence references with ==.
    /// </summary>
    public bool Equals(AxisDataForCU? other)
    {
        if (other == null) return false;

        return Id == other.Id &&
               Name == other.Name &&
               MotorSolution == other.MotorSolution &&
               DriveType == other.DriveType &&
               SafetyFunctions == other.SafetyFunctions &&
               HasMotor == other.HasMotor &&
               HasMotorModule == other.HasMotorModule &&
               IsDoubleMotorModule == other.IsDoubleMotorModule &&
               ConnectedAxisId == other.ConnectedAxisId &&
               AxisType == other.AxisType &&
               ControlMode == other.ControlMode &&
               SupportedControlModes.SequenceEqualSafe(other.SupportedControlModes) &&
               ControlModeControlUnitError == other.ControlModeControlUnitError &&
               ControlUnitId == other.ControlUnitId &&
               StandardSupplySystem == other.StandardSupplySystem &&
               HasCua == other.HasCua &&
               AssignedLineModuleId == other.AssignedLineModuleId &&
               CombiSlotType == other.CombiSlotType &&
               AssignedDcLinkId == other.AssignedDcLinkId &&
               FunctionModuleProvider == other.FunctionModuleProvider &&
               SelectedPulseFrequency == other.SelectedPulseFrequency &&
               PulseFrequencyError == other.PulseFrequencyError &&
               CombiMotorModuleOrderNumber == other.CombiMotorModuleOrderNumber &&
               IsGantry == other.IsGantry &&
               IsMainSub == other.IsMainSub &&
               MotorModuleOrderNumber == other.MotorModuleOrderNumber;
    }

    /// <summary>
    /// Checks for the same reference first, then uses the typed overload; a null or
    /// non-AxisDataForCU argument becomes null through as and yields false.
    /// </summary>
    public override bool Equals(object? obj)
    {
        if (ReferenceEquals(this, obj)) return true;
        return Equals(obj as AxisDataForCU);
    }

    /// <summary>
    /// Mixes in the same properties as Equals. Every property is settable, so changing one after
    /// the instance is placed in a hash-based collection changes its hash, and the collection may
    /// no longer find it.
    /// </summary>
    public override int GetHashCode()
    {
        HashCode hash = new HashCode();
        hash.Add(Id);
        hash.Add(Name);
        hash.Add(MotorSolution);
        hash.Add(DriveType);
        hash.Add(SafetyFunctions);
        hash.Add(HasMotor);
        hash.Add(HasMotorModule);
        hash.Add(IsDoubleMotorModule);
        hash.Add(ConnectedAxisId);
        hash.Add(AxisType);
        hash.Add(ControlMode);
        // This adds the elements of the sequence, not the sequence object itself.
        hash.Add(SupportedControlModes.GetEnumerableHashCode());
        hash.Add(ControlModeControlUnitError);
        hash.Add(ControlUnitId);
        hash.Add(StandardSupplySystem);
        hash.Add(HasCua);
        hash.Add(AssignedLineModuleId);
        hash.Add(CombiSlotType);
        hash.Add(AssignedDcLinkId);
        hash.Add(FunctionModuleProvider);
        hash.Add(SelectedPulseFrequency);
        hash.Add(PulseFrequencyError);
        hash.Add(CombiMotorModuleOrderNumber);
        hash.Add(IsGantry);
        hash.Add(IsMainSub);
        hash.Add(MotorModuleOrderNumber);
        return hash.ToHashCode();
    }
}
