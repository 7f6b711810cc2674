/*
 * Icon kinds for navigation tree items; None is the value for an item without an icon.
 */
namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Modules.Navigation.ViewModels;

public enum TreeItemIcon
{
    Detection,
    Evaluation,
    Reaction,
    Folder,
    TwoChannel,
    SafetyArea,
    SafetyFunction,
    None
}
