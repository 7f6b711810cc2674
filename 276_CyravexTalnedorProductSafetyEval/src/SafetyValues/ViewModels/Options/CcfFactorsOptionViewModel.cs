/*
 * Offers the CCF factor as a list of One, Two, Five and Ten bound to CalculationField.CcfFactor,
 * and lets the user estimate it in a modal dialog. The dialog's points Result is mapped to a
 * factor, which becomes the selection, and the dialog's settings are kept in EstimationSettings. A
 * manual choice through SelectedValue clears the estimate points. The dialog path sets
 * base.SelectedValue directly, so its points survive.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Cyravex.Base.Ui.Mvvm;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation.Fields;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Common.ViewModels;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.SafetyValues.Estimations.Ccf.Iec;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.SafetyValues.ViewModels.Options;

internal class CcfFactorsOptionViewModel : ListOptionViewModel<CcfFactors>
{
    private const string OptionId = "SafetyEvaluation.SafetyValues.CcfFactor";

    public CcfFactorsOptionViewModel(IPluginPopupService popupService, ITranslatorFactory translator)
        : base("SafetyEvaluation.SafetyValues.CcfFactor",
            InitialValues(translator),
            CalculationField.CcfFactor,
            translator,
            CcfFactors.Ten)
    {
        ButtonText = translator.ForText("SafetyEvaluation.SafetyValues.EstimateCCF");
        // The command captures the popup service, so the dialog is shown through the same service
        // given here.
        EstimateCommand = new DelegateCommand(() => OpenEstimatePopup(popupService));
    }

    public IProgramText ButtonText { get; }
    public ICommand EstimateCommand { get; }

    private CcfFactorEstimationSettings? _estimationSettings;

    /// <summary>
    /// Never returns null: when no settings are stored, the getter hands out a fresh default
    /// instance on each call.
    /// </summary>
    public CcfFactorEstimationSettings EstimationSettings
    {
        get => _estimationSettings ?? new CcfFactorEstimationSettings();
        set => _estimationSettings = value;
    }

    private static IEnumerable<EnumOptionValueViewModel<CcfFactors>> InitialValues(ITranslatorFactory translator)
    {
        yield return new EnumOptionValueViewModel<CcfFactors>(OptionId, CcfFactors.One, translator);
        yield return new EnumOptionValueViewModel<CcfFactors>(OptionId, CcfFactors.Two, translator);
        yield return new EnumOptionValueViewModel<CcfFactors>(OptionId, CcfFactors.Five, translator);
        yield return new EnumOptionValueViewModel<CcfFactors>(OptionId, CcfFactors.Ten, translator);
    }

    public override EnumOptionValueViewModel<CcfFactors>? SelectedValue
    {
        get => base.SelectedValue;
        set
        {
            // Runs for every assignment through this property, even one to the same value, so a
            // manual pick drops the points from an earlier estimate.
            EstimationSettings.Points = null;
            base.SelectedValue = value;
        }
    }

    private void OpenEstimatePopup(IPluginPopupService popupService)
    {
        var viewModel = new EstimateCcfFactorsDialogViewModel(popupService, EstimationSettings);

        popupService.ShowModal(new PopupDefinition
        {
            Content = viewModel, 
            HeaderButtons = PopupHeaderButtons.CloseButton, 
            Buttons = PopupFooterButtons.Ok, 
            CloseCommand = viewModel.CloseCommand,
            TitleTextId = "SafetyEvaluation.EstimateCCFFactorsDialog.Title",
            OkCommand = viewModel.OkCommand
        });

        // A null Result leaves the selection and settings as they were.
        if (viewModel.Result != null)
        {
            var oldValue = SelectedValue?.Value;
            var oldPoints = EstimationSettings.Points;

            CcfFactors factor;

            // Higher points give a smaller factor: up to 35 gives Ten, up to 65 gives Five, up to
            // 85 gives Two, and above that gives One. For example, 70 points map to Two.
            if (viewModel.Result <= 35)
            {
                factor = CcfFactors.Ten; // 10
            }
            else if (viewModel.Result <= 65)
            {
                factor = CcfFactors.Five; // 5
            }
            else if (viewModel.Result <= 85)
            {
                factor = CcfFactors.Two; // 2
            }
            else
            {
                factor = CcfFactors.One; // 1
            }

            // Stored before the selection changes. The selection is then set on the base, so the
            // override does not wipe these new points.
            EstimationSettings = viewModel.GetSettings();

            base.SelectedValue = AvailableValues.FirstOrDefault(v => v.Value == factor) ?? AvailableValues.FirstOrDefault();

            OnPropertyChanged(nameof(SelectedValue));

            if (SelectedValue?.Value == oldValue)
            {
                // we need to manually trigger because the setter didn't parse it because it is the same value
                if (oldPoints != EstimationSettings.Points)
                {
                    RaiseValueChanged();
                }
            }
        }
    }

    public override void ResetValue()
    {
        base.ResetValue();
        // Runs after the base reset, so the settings end up as a new default instance with no
        // earlier estimate carried over.
        EstimationSettings = new();
    }
}
