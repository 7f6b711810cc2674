// Missing class of the safety-evaluation plug-in (written from CcfFactorsOptionViewModel): the CCF factor estimation (IEC 62061).
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.SafetyValues.Estimations.Ccf.Iec;

/// <summary>
/// Scores the measures against common cause failure; the option turns the score into the β factor.
/// </summary>
internal class EstimateCcfFactorsDialogViewModel : CcfEstimationDialogViewModelBase
{
    public EstimateCcfFactorsDialogViewModel(IPluginPopupService popupService, CcfFactorEstimationSettings settings)
        : base("SafetyEvaluation.EstimateCCFFactorsDialog", popupService, settings.SelectedOptions)
    {
    }

    public CcfFactorEstimationSettings GetSettings() => new() { Points = Points, SelectedOptions = SelectedOptions };
}
