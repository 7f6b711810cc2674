namespace Cyravex.Shared.FeatureFlag;

/// <summary>
/// One mode of a feature, registered by its id through Feature.Create and compared by reference.
/// </summary>
public sealed class FeatureMode
{
    internal FeatureMode(Guid id)
    {
        Id = id;
    }

    public Guid Id { get; }

    public override string ToString() => Id.ToString();
}
