/*
 * Describes one device node in the overview, such as a motor, gearbox or load cycle, with its ids,
 * module, tooltip text and icons. It derives from EqualityComparerBase<DeviceModel> and also
 * implements IEquatable itself. The Equals and GetHashCode defined here cover the same nine
 * values.
 */
using Shared.Common.DomainModel.CommonDomainModel;
using Shared.Common.DomainModel.Commons;
using System;
using System.Collections.Generic;

namespace Desktop.DriveOverview.UI.Backend.DeviceModels;

public sealed class DeviceModel : EqualityComparerBase<DeviceModel>, IEquatable<DeviceModel>
{
    public string DeviceId { get; set; }
    public string? ParentId { get; set; }
    public string DefaultModule { get; set; }
    public string? Tooltip { get; set; }
    public string? TooltipParameter { get; set; }
    /// <summary>
    /// Null or "" means disabled, and any other text, even whitespace, enables it.
    /// </summary>
    public bool IsTooltipEnabled => !string.IsNullOrEmpty(Tooltip);
    public bool HasBaseType { get; set; }
    public string Icon { get; set; }
    public string AdditionalIcon { get; set; }

    public override bool Equals(object? obj) => Equals(obj as DeviceModel);

    /// <summary>
    /// is not null avoids any user-defined == operator. IsTooltipEnabled is compared as well,
    /// though it always agrees once Tooltip matches.
    /// </summary>
    public bool Equals(DeviceModel other) => other is not null
                                             && DeviceId == other.DeviceId
                                             && ParentId == other.ParentId
                                             && DefaultModule == other.DefaultModule
                                             && Tooltip == other.Tooltip
                                             && TooltipParameter == other.TooltipParameter
                                             && HasBaseType == other.HasBaseType
                                             && Icon == other.Icon
                                             && AdditionalIcon == other.AdditionalIcon
                                             && IsTooltipEnabled == other.IsTooltipEnabled;

    /// <summary>
    /// Uses the same multiply-add combination as the other models and hashes the nine values in the
    /// same order as Equals, with null strings adding 0.
    /// </summary>
    public override int GetHashCode()
    {
        int hashCode = 1588093790;
        hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(DeviceId);
        hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(ParentId);
        hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(DefaultModule);
        hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(Tooltip);
        hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(TooltipParameter);
        // bool.GetHashCode gives 1 for true and 0 for false.
        hashCode = hashCode * -1521134295 + HasBaseType.GetHashCode();
        hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(Icon);
        hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(AdditionalIcon);
        hashCode = hashCode * -1521134295 + IsTooltipEnabled.GetHashCode();
        return hashCode;
    }
}
