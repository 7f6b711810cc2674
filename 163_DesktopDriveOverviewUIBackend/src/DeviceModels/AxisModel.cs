/*
 * Holds everything the drive overview shows for one axis: identifiers, tooltip and notes, the
 * attached mechanics, drive, converter, controller, DC link and load-distribution group models,
 * their status enums and a motor count. Equality is by value. Equals walks the compared properties
 * and hands nested models to NullSafeCompare. GetHashCode feeds the same properties into a
 * HashCode, so equal axes hash alike.
 */
using Shared.Common.DomainModel.CommonDomainModel;
using System;

namespace Desktop.DriveOverview.UI.Backend.DeviceModels;


public sealed class AxisModel : IEquatable<AxisModel>
{
    public string Name { get; set; }
    public string AxisId { get; set; }
    public string? ParentId { get; set; }
    public string? Tooltip { get; set; }
    public string? Notes { get; set; }
    /// <summary>
    /// With null Notes the lifted comparison null &gt; 0 is false, so both null and "" give false,
    /// while "x" gives true.
    /// </summary>
    public bool HasNotes => Notes?.Length > 0;
    public bool IsNotesTruncated { get; set; }
    public MechanicsModel? Mechanics { get; set; }
    public DriveModel? Drive { get; set; }
    public DeviceModel? FrequencyConverterOrMoMo { get; set; }
    public MotionControllerModel? MotionController { get; set; }
    public DcLinkModel? DcLink { get; set; }
    public LoadDistributionGroupModel? LoadDistributionGroup { get; set; }

    /// <summary>
    /// IsLoadDistributionAxis takes part in neither Equals nor GetHashCode, so two axes differing
    /// only here are equal. Any property added to one of those methods must be added to the other.
    /// </summary>
    public bool IsLoadDistributionAxis { get; set; }
    public bool IsMultiAxis { get; set; }

    public FreqConvOrMoMoState FreqConvOrMoMoStatus { get; set; }
    public AssignableState MotionControlStatus { get; set; }
    public AssignableState DcLinkStatus { get; set; }
    /// <summary>
    /// False when no controller is attached or when its technology is NotSpecified.
    /// </summary>
    public bool HasMotionControlTechnology => MotionController is not null && MotionController.Technology != AxisTechnology.NotSpecified;
    public MechanicsState AxisMechanicsState { get; set; }

    public int MotorCount { get; set; }

    /// <summary>
    /// The as cast turns anything that is not an AxisModel into null, which the typed overload
    /// rejects.
    /// </summary>
    public override bool Equals(object? obj) => Equals(obj as AxisModel);

    /// <summary>
    /// Strings compare ordinally with ==, and the &amp;&amp; chain stops at the first mismatch. The
    /// derived HasNotes and HasMotionControlTechnology are checked too, though they follow from
    /// Notes and MotionController.
    /// </summary>
    public bool Equals(AxisModel other)
    {
        return other != null &&
               Name == other.Name &&
               AxisId == other.AxisId &&
               ParentId == other.ParentId &&
               Tooltip == other.Tooltip &&
               Notes == other.Notes &&
               HasNotes == other.HasNotes &&
               IsNotesTruncated == other.IsNotesTruncated &&
               NullSafeCompare.AreEqual(Mechanics, other.Mechanics) &&
               NullSafeCompare.AreEqual(Drive, other.Drive) &&
               NullSafeCompare.AreEqual(FrequencyConverterOrMoMo, other.FrequencyConverterOrMoMo) &&
               NullSafeCompare.AreEqual(MotionController, other.MotionController) &&
               NullSafeCompare.AreEqual(DcLink, other.DcLink) &&
               NullSafeCompare.AreEqual(LoadDistributionGroup, other.LoadDistributionGroup) &&
               DcLinkStatus == other.DcLinkStatus &&
               MotionControlStatus == other.MotionControlStatus &&
               FreqConvOrMoMoStatus == other.FreqConvOrMoMoStatus &&
               HasMotionControlTechnology == other.HasMotionControlTechnology &&
               AxisMechanicsState == other.AxisMechanicsState &&
               IsMultiAxis == other.IsMultiAxis &&
               MotorCount == other.MotorCount;
    }

    /// <summary>
    /// HashCode.Add uses each value's own GetHashCode, counting null as 0, so nested models add
    /// their value-based hashes. Every property is settable, so changing one after the axis is put
    /// in a hashed set or used as a key leaves it in the wrong bucket.
    /// </summary>
    public override int GetHashCode()
    {
        var hash = new HashCode();
        hash.Add(Name);
        hash.Add(AxisId);
        hash.Add(ParentId);
        hash.Add(Tooltip);
        hash.Add(Notes);
        hash.Add(HasNotes);
        hash.Add(IsNotesTruncated);
        hash.Add(Mechanics);
        hash.Add(Drive);
        hash.Add(FrequencyConverterOrMoMo);
        hash.Add(MotionController);
        hash.Add(DcLink);
        hash.Add(LoadDistributionGroup);
        hash.Add(IsMultiAxis);
        hash.Add(FreqConvOrMoMoStatus);
        hash.Add(MotionControlStatus);
        hash.Add(DcLinkStatus);
        hash.Add(HasMotionControlTechnology);
        hash.Add(AxisMechanicsState);
        hash.Add(MotorCount);
        return hash.ToHashCode();
    }
}
