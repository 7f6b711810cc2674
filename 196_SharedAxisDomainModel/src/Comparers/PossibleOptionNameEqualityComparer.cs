namespace Shared.Axis.DomainModel.Comparers;

/// <summary>
/// Compares possible options by their name only (the options the user sees under one name are the same option).
/// </summary>
public sealed class PossibleOptionNameEqualityComparer : IEqualityComparer<PossibleOption>
{
    public bool Equals(PossibleOption x, PossibleOption y)
    {
        if (ReferenceEquals(x, y))
            return true;
        if (x is null || y is null)
            return false;
        return x.Name == y.Name;
    }

    public int GetHashCode(PossibleOption obj) => obj?.Name?.GetHashCode() ?? 0;
}
