/*
 * Integer option for the DC, DC1 or DC2 field, starting with a range of 0 through 100, with an
 * estimation dialog when a popup service is given. The dialog receives the current SubsystemType
 * and estimation settings. On a non-null result the option takes the estimated value and keeps the
 * dialog's settings for the next opening. A reset clears the subsystem type and the settings along
 * with the value.
 */
using System.Windows.Input;
using Cyravex.Base.Ui.Mvvm;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation.Fields;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Common.ViewModels;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.SafetyValues.Estimations.Dc;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.SafetyValues.ViewModels.Options
{
    internal class DcOptionViewModel : IntegerOptionViewModel
    {
        private DcEstimationSettings _estimationSettings;

        /// <summary>
        /// Defaults the field to CalculationField.Dc.
        /// </summary>
        public DcOptionViewModel(IPluginPopupService popupService, ITranslatorFactory translator)
            : this(CalculationField.Dc, popupService, translator)
        {
        }

        public DcOptionViewModel(CalculationField field, IPluginPopupService popupService, ITranslatorFactory translator)
            : base(TextIdFor(field), field, translator)
        {
            ButtonText = translator.ForText("SafetyEvaluation.SafetyValues.EstimateDC");
            // With no popup service EstimateCommand stays null, so no estimate can be started.
            EstimateCommand = popupService != null ? new DelegateCommand(() => OpenEstimatePopup(popupService)) : null;
            // Starting range only; a field-info update in IntegerOptionViewModel later overwrites
            // Minimum and Maximum with the field's limits.
            Minimum = 0;
            Maximum = 100;
        }

        public IProgramText ButtonText { get; }
        public ICommand EstimateCommand { get; }

        public SubsystemType SubsystemType { get; set; }

        public DcEstimationSettings EstimationSettings
        {
            // While no settings are assigned this returns a new default instance that is not
            // stored.
            get { return _estimationSettings ?? new DcEstimationSettings(); }
            set { _estimationSettings = value; }
        }

        private void OpenEstimatePopup(IPluginPopupService popupService)
        {
            var editorVm = new EstimateDcDialogViewModel(SubsystemType, popupService, EstimationSettings);
            PopupDefinition popupDefinition = new PopupDefinition
            {
                Content = editorVm,
                HeaderButtons = PopupHeaderButtons.None,
                Buttons = PopupFooterButtons.OkCancel,
                CloseCommand = editorVm.CloseCommand,
                TitleTextId = "SafetyEvaluation.EstimateDcDialog.Title",
                OkCommand = editorVm.OkCommand,
            };

            popupService.ShowModal(popupDefinition);

            if (editorVm.Result != null)
            {
                // Value is set first, so value-changed listeners run while the previous settings
                // are still in place.
                Value = editorVm.Result.Value;
                EstimationSettings = editorVm.GetSettings();
            }
        }

        public override void ResetValue()
        {
            base.ResetValue();
            SubsystemType = SubsystemType.None;
            EstimationSettings = new DcEstimationSettings();
        }

        /// <summary>
        /// Maps the field to its header text id; any other field gets an empty id.
        /// </summary>
        private static string TextIdFor(CalculationField field)
        {
            switch (field)
            {
                case CalculationField.Dc:
                    return "SafetyEvaluation.SafetyValues.DC";
                case CalculationField.Dc1:
                    return "SafetyEvaluation.SafetyValues.DC1";
                case CalculationField.Dc2:
                    return "SafetyEvaluation.SafetyValues.DC2";
                default:
                    return string.Empty;
            }
        }
    }
}
