/*
 * Offers the two CCF point choices, below 65 and 65 or more, and lets the user estimate the points
 * in a modal dialog whose numeric result picks the choice. The estimation settings travel with the
 * option. They are handed to the dialog, replaced by the dialog's settings when it returns a
 * result, and their Points are cleared whenever the user picks a choice by hand. Updates made
 * after the dialog go through base.SelectedValue so the estimate survives. A reset restores the
 * default choice and fresh settings.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Ui.Mvvm;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation.Fields;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Common.ViewModels;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.SafetyValues.Estimations.Ccf.Iso;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.SafetyValues.ViewModels.Options
{
    /// <summary>
    /// Choice between CcfPoints.Smaller65 and Above65, with a dialog that estimates the points and
    /// picks the matching choice from the result.
    /// </summary>
    internal class CcfPointsOptionViewModel : ListOptionViewModel<CcfPoints>
    {
        private const string OptionId = "SafetyEvaluation.SafetyValues.CcfPoint";
        /// <summary>
        /// Null until settings are assigned; until then the property getter hands out a new default
        /// object that is not stored, so changes made to it are not kept.
        /// </summary>
        private CcfPointsEstimationSettings _estimationSettings;

        public CcfPointsOptionViewModel(IPluginPopupService popupService, ITranslatorFactory translator)
            : base(OptionId, InitialValues(translator), CalculationField.CcfPoints, translator, CcfPoints.Smaller65)
        {
            ButtonText = translator.ForText("SafetyEvaluation.SafetyValues.EstimateCCF");
            EstimateCommand = new DelegateCommand(() => OpenEstimatePopup(popupService));
        }

        public IProgramText ButtonText { get; }
        public System.Windows.Input.ICommand EstimateCommand { get; }

        public CcfPointsEstimationSettings EstimationSettings
        {
            get { return _estimationSettings ?? new CcfPointsEstimationSettings(); }
            set { _estimationSettings = value; }
        }

        public override EnumOptionValueViewModel<CcfPoints> SelectedValue
        {
            get { return base.SelectedValue; }
            set
            {
                // A manual pick makes any estimated point total stale; with no stored settings
                // this clears a throwaway instance.
                EstimationSettings.Points = null;
                base.SelectedValue = value;
            }
        }

        private static IEnumerable<EnumOptionValueViewModel<CcfPoints>> InitialValues(ITranslatorFactory translator)
        {
            yield return new EnumOptionValueViewModel<CcfPoints>(OptionId, CcfPoints.Smaller65, translator);
            yield return new EnumOptionValueViewModel<CcfPoints>(OptionId, CcfPoints.GreaterOrEqual65, translator);
        }

        private void OpenEstimatePopup(IPluginPopupService popupService)
        {
            var editorVm = new EstimateCcfPointsDialogViewModel(popupService, EstimationSettings);
            PopupDefinition popupDefinition = new PopupDefinition
            {
                Content = editorVm,
                HeaderButtons = PopupHeaderButtons.None,
                Buttons = PopupFooterButtons.OkCancel,
                CloseCommand = editorVm.CloseCommand,
                TitleTextId = "SafetyEvaluation.EstimateCCFPointsDialog.Title",
                OkCommand = editorVm.OkCommand,
            };

            popupService.ShowModal(popupDefinition);

            // Read once ShowModal returns; a null result leaves the choice and the settings as
            // they were.
            var result = editorVm.Result;
            if (result != null)
            {
                var before = EstimationSettings.Points;
                var before2 = SelectedValue;
                // Threshold at 65: an estimate of 64 maps to Smaller65, while 65 or 80 map to
                // GreaterOrEqual65.
                var points = result.Value < 65 ? CcfPoints.Smaller65 : CcfPoints.GreaterOrEqual65;

                EstimationSettings = editorVm.GetSettings();

                // Goes past the override so the Points carried by the new settings are not
                // cleared; falls back to the first listed choice if the mapped value is not
                // listed.
                base.SelectedValue = AvailableValues.FirstOrDefault(v => v.Value == points)
                                     ?? AvailableValues.FirstOrDefault();

                OnPropertyChanged("SelectedValue");

                // When the choice stays the same but the point total changed, value-changed
                // listeners are still notified so they pick up the new estimate.
                if (SelectedValue.Value == before2.Value && EstimationSettings.Points != before)
                {
                    RaiseValueChanged();
                }
            }
        }

        public override void ResetValue()
        {
            base.ResetValue();
            EstimationSettings = new CcfPointsEstimationSettings();
        }
    }
}
