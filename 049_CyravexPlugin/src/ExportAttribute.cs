// Export marker that plug-in classes carry (158's TopologyController); missing from the first commit.
namespace Cyravex.Plugin;

/// <summary>
/// Lifetime of an exported plug-in class.
/// </summary>
public enum ExportMode
{
    /// <summary>One instance per session.</summary>
    Session,
}

/// <summary>
/// Marks a class as the export of a contract type with a lifetime.
/// </summary>
[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
public sealed class ExportAttribute : Attribute
{
    public ExportAttribute(Type contractType, ExportMode mode)
    {
        ContractType = contractType;
        Mode = mode;
    }

    public Type ContractType { get; }

    public ExportMode Mode { get; }
}
