// Missing class of the safety-evaluation plug-in (written from CcfPointsOptionViewModel): the CCF points estimation (ISO 13849-1).
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.SafetyValues.Estimations.Ccf.Iso;

/// <summary>
/// Scores the measures against common cause failure; the option compares the score with the 65 points required.
/// </summary>
internal class EstimateCcfPointsDialogViewModel : CcfEstimationDialogViewModelBase
{
    public EstimateCcfPointsDialogViewModel(IPluginPopupService popupService, CcfPointsEstimationSettings settings)
        : base("SafetyEvaluation.EstimateCCFPointsDialog", popupService, settings.SelectedOptions)
    {
    }

    public CcfPointsEstimationSettings GetSettings() => new() { Points = Points, SelectedOptions = SelectedOptions };
}
