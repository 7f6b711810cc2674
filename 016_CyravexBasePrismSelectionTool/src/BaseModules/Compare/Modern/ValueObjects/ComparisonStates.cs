// Result of comparing one article and the rows a comparison shows (missing from the first commit).
namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.ValueObjects;

public enum ComparisonStatus
{
    Ok,
    ValidComparison,
    ExternalIdIsMissing
}

public enum CompareState
{
    All,
    OnlyDifferences
}
