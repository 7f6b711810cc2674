namespace Cyravex.SelectionEngine.Core.Configuration.Options
{
    /// <summary>
    /// One part of a selection's configuration (an option, a list of options, a composite of parts).
    /// </summary>
    public interface IConfigurationPart : IDisposable
    {
        /// <summary>Identifies the part within its configuration (view models are matched to parts by it).</summary>
        Guid Guid { get; }

        /// <summary>Text id of the part's caption; may be empty.</summary>
        string TextId { get; }
    }
}
