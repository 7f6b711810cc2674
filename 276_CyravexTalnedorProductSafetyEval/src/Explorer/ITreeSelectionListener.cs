/*
 * Internal callback that carries no data, so receivers must read the current selection themselves.
 */
namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Explorer;

internal interface ITreeSelectionListener
{
    public void OnSelectionChanged();
}
