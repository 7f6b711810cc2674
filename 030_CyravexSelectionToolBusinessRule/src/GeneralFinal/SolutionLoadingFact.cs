using Cyravex.Rule.Fact;

namespace Cyravex.SelectionTool.Business.Rules.GeneralFinal;

/// <summary>
/// Qualifikations-Fakt zur Erkennung eines Projekt-Ladevorgangs.
/// </summary>
public class SolutionLoadingFact : IFact
{}
