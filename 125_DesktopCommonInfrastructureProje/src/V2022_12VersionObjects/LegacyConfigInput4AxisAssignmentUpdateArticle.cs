using Shared.Common.DomainModel;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Siemens.Sizer.ConfigurationEngineInterface;

namespace Desktop.Common.Infrastructure.ProjectMigration.V2022_12VersionObjects;

public class LegacyConfigInput4AxisAssignmentUpdateArticle : IConfigInputFromController, ICloneable<IConfigInputFromController>
{
    /// <summary>
    /// Gets a value indicating whether [performance extension necessary].
    /// </summary>
    public bool PerformanceExtensionNecessary { get; }

    /// <summary>
    /// Initializes a new instance of the <see cref="LegacyConfigInput4AxisAssignmentUpdateArticle"/> class.
    /// </summary>
    /// <param name="performanceExtensionNecessary">if set to <c>true</c> [performance extension necessary].</param>
    public LegacyConfigInput4AxisAssignmentUpdateArticle(bool performanceExtensionNecessary)
    {
        PerformanceExtensionNecessary = performanceExtensionNecessary;
    }

    /// <inheritdoc />
    public IConfigInputFromController Clone() => new LegacyConfigInput4AxisAssignmentUpdateArticle(PerformanceExtensionNecessary);

    /// <summary>
    /// A null context is ignored and left untouched.
    /// </summary>
    public void UpdateContextWithUserInput(Dictionary<string, object>? context)
    {
        if (context == null)
        {
            return;
        }

        // Removes any earlier entry first so Add cannot throw on a duplicate key; the result is
        // that this input's flag replaces the old value.
        if (context.ContainsKey(ConfigContextList.PerformanceExtensionNecessary))
        {
            context.Remove(ConfigContextList.PerformanceExtensionNecessary);
        }

        context.Add(ConfigContextList.PerformanceExtensionNecessary, PerformanceExtensionNecessary);
    }
}
