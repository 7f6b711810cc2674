namespace Cyravex.Base.Services;

/// <summary>
/// A rule that wraps a calculation result and gives its localized texts.
/// </summary>
public interface IRuleWrapper
{
    string CalculationId { get; }

    string Header { get; }

    string Description { get; }

    string Suggestion { get; }
}
