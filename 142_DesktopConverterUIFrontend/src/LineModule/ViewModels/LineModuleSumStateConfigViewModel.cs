/*
 * Extends the line module sum state view with a repair button, shown only while the injected
 * repair command can execute and the state reports a dimensioning error or a visible bug icon.
 */
using System;
using System.Windows.Input;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Converter.UI.Backend.LineModule.Controllers;
using Microsoft.Practices.Prism.Commands;

namespace Desktop.Converter.UI.Frontend.LineModule.ViewModels
{
    public class LineModuleSumStateConfigViewModel : LineModuleSumStateViewModel
    {
        private bool _showRepairButton;

        public LineModuleSumStateConfigViewModel(LineModuleSumStateController controller, ICommand repairCommand,
            ISizerDesktopGlobalization globalization) : base(controller, globalization)
        {
            // The command comes from the caller, and it must be a DelegateCommand because
            // OnSumStateInformationChanged casts it to one.
            RepairCommand = repairCommand;
        }

        public ICommand RepairCommand { get; }

        public bool ShowRepairButton
        {
            get => _showRepairButton;
            set => SetProperty(ref _showRepairButton, value);
        }

        protected override void OnSumStateInformationChanged(object sender, EventArgs e)
        {
            base.OnSumStateInformationChanged(sender, e);
            (RepairCommand as DelegateCommand)?.RaiseCanExecuteChanged();
            // Unlike the "as" cast above, this cast throws if RepairCommand is not a
            // DelegateCommand. The button is re-evaluated on every sum state change, right after
            // the can-execute refresh.
            ShowRepairButton = ((DelegateCommand)RepairCommand).CanExecute() &&
                               (DimensioningStateIsError || BugIconIsVisible);
        }
    }
}
