namespace Cyravex.SelectionEngine.Core.Configuration.Options.Specific.Collection
{
    /// <summary>
    /// An option that holds a collection of parts.
    /// </summary>
    public interface ICollectionOption : IConfigurationPart
    {
        IEnumerable<IConfigurationPart> Parts { get; }
    }
}
