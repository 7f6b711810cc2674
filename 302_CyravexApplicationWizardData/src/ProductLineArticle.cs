namespace Cyravex.ApplicationWizard.Data;

/// <summary>
/// An article of a product line with the kinds the wizard filters by.
/// </summary>
public sealed record ProductLineArticle(string Mlfb, bool IsCpu, bool IsMemoryCard, bool IsSiplus, bool IsSoftware);
