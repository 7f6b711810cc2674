/*
 * Carries the identity and display data of one DC link and compares instances by value across all
 * five properties.
 */
using System;
using System.Collections.Generic;

namespace Desktop.DriveOverview.UI.Backend.DeviceModels;

/// <summary>
/// View Model for DC Link devices in Drive Overview.
/// </summary>
public sealed class DcLinkModel : IEquatable<DcLinkModel>
{
    public string DcLinkId { get; set; }
    public string Name { get; set; }
    public string DefaultModule { get; set; }
    public string AssociatedIndex { get; set; }
    public bool IsLastDcLinkOfMultiAxisGroup { get; set; }

    public override bool Equals(object? obj) => Equals(obj as DcLinkModel);
    /// <summary>
    /// Two links are equal only when every property matches, with strings compared ordinally. A
    /// null other gives false, and so does a non-DcLinkModel passed to the object overload.
    /// </summary>
    public bool Equals(DcLinkModel? other) => other != null
                                              && DcLinkId == other.DcLinkId
                                              && Name == other.Name
                                              && DefaultModule == other.DefaultModule
                                              && AssociatedIndex == other.AssociatedIndex
                                              && IsLastDcLinkOfMultiAxisGroup == other.IsLastDcLinkOfMultiAxisGroup;

    /// <summary>
    /// Each step multiplies the running value by a constant and adds the next property's hash, so
    /// the order matters and overflow wraps in the default unchecked context.
    /// EqualityComparer&lt;string&gt;.Default returns 0 for null, so unset strings do not throw.
    /// </summary>
    public override int GetHashCode()
    {
        int hashCode = -833394738;
        hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(DcLinkId);
        hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(Name);
        hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(DefaultModule);
        hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(AssociatedIndex);
        hashCode = hashCode * -1521134295 + EqualityComparer<bool>.Default.GetHashCode(IsLastDcLinkOfMultiAxisGroup);
        return hashCode;
    }
}
