namespace Cyravex.Base.Prism.SelectionTool.BaseModules.RulesViewer.ViewModels
{
    /// <summary>
    /// Records whether the popup was opened by the user or because of a rule violation.
    /// </summary>
    public enum RulesPopupOpenReason
    {
        UserInput,
        RuleViolation,

        // Members that 016 uses (another version of this enum); added after the existing ones.
        SolutionOpen,

        // 274's safety-module adapter opens the popup for a deletion that a rule forbids.
        DeleteNotAllowed
    }
}
