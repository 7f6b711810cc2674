// Missing from the first commit: how a date or version condition compares the current value with its own.
namespace Cyravex.SelectionTool.Platform.FeatureFlags.Conditions;

public enum CompareOperation
{
    Equals,
    GreaterEquals,
    LessEquals,
    Greater,
    Less
}
