/*
 * Describes the motion controller attached to an axis by its id, tooltip, index and technology,
 * and compares instances by value.
 */
using System;
using System.Collections.Generic;

namespace Desktop.DriveOverview.UI.Backend.DeviceModels;

public sealed class MotionControllerModel : IEquatable<MotionControllerModel>
{
    public string ControllerId { get; set; }
    public string Tooltip { get; set; }
    public string? AssociatedIndex { get; set; }
    /// <summary>
    /// AxisModel.HasMotionControlTechnology counts AxisTechnology.NotSpecified as having no
    /// technology.
    /// </summary>
    public AxisTechnology Technology { get; set; }

    public override bool Equals(object? obj) => Equals(obj as MotionControllerModel);
    public bool Equals(MotionControllerModel? other) => other != null &&
                                                        ControllerId == other.ControllerId &&
                                                        Tooltip == other.Tooltip &&
                                                        AssociatedIndex == other.AssociatedIndex &&
                                                        Technology == other.Technology;

    /// <summary>
    /// Uses the same multiply-add combination as DcLinkModel, adding the enum's value hash last.
    /// Null strings add 0.
    /// </summary>
    public override int GetHashCode()
    {
        int hashCode = -833394738;
        hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(ControllerId);
        hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(Tooltip);
        hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(AssociatedIndex);
        hashCode = hashCode * -1521134295 + Technology.GetHashCode();
        return hashCode;
    }
}
