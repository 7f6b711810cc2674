using System.Collections.Generic;
using System.Linq;
using Cyravex.Plugin;

namespace Desktop.Common.UI.Printing.OverrideProviders;

/// <summary>
/// Provides <see langword="abstract"/> functionality for group report providers in an <see cref="IReportProvider"/> and its DataCollector strategy.
/// </summary>
public abstract class GroupPropertiesReportProvider : SizerBaseReportProvider
{
    /// <summary>
    /// Gets the type of the group, which will be filtered for all printables.
    /// </summary>
    /// <value>The type of the group.</value>
    public abstract ExtensibleGroupType GroupType { get; }

    /// <summary>
    /// Get all printables from the provided list of <see cref="IReadOnlyAccessor"/>.
    /// </summary>
    /// <param name="sources"> List of <see cref="IReadOnlyAccessor"/> accessors. </param>
    /// <returns> List of <see cref="IReadOnlyAccessor"/>. </returns>
    public override IEnumerable<IReadOnlyAccessor> GetPrintables(IEnumerable<IReadOnlyAccessor> sources)
    {
        // Items that are not extensible groups are dropped silently; groups of any other type are
        // also excluded.
        return sources.OfType<IReadOnlyExtensibleGroup>()
            .Where(d => d.Type == GroupType);
    }
}
