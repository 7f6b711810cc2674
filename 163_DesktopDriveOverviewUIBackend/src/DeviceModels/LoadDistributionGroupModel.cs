/*
 * Identifies a load-distribution group solely by its primary axis id, so instances with the same
 * id are equal and hash alike.
 */
using System;

namespace Desktop.DriveOverview.UI.Backend.DeviceModels;

public sealed class LoadDistributionGroupModel : IEquatable<LoadDistributionGroupModel>
{
    public string PrimaryAxisId
    {
        get;
    }

    public LoadDistributionGroupModel(string primaryAxisId)
    {
        PrimaryAxisId = primaryAxisId;
    }

    public override bool Equals(object? obj) =>
        Equals(obj as LoadDistributionGroupModel);

    public bool Equals(LoadDistributionGroupModel? other) =>
        other is not null && PrimaryAxisId == other.PrimaryAxisId;

    public override int GetHashCode() => HashCode.Combine(PrimaryAxisId);
};
