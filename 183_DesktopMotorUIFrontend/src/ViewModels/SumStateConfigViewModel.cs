/*
 * Extends the sum-state display with reset and repair commands supplied by the caller, and decides
 * when the repair button is shown. Each time the sum-state information changes, the base handling
 * runs first. Both commands then re-evaluate their enabled state, and ShowRepairButton is
 * recomputed.
 */
using System.Windows.Input;
using Desktop.Motor.UI.Backend.Interfaces.Common;
using Shared.Common.Infrastructure.Globalization;
using Microsoft.Practices.Prism.Commands;

namespace Desktop.Motor.UI.Frontend.ViewModels
{
    public class SumStateConfigViewModel : SumStateViewModel
    {
        private bool _showRepairButton;
        
        public ICommand ResetCommand { get; }
        public ICommand RepairCommand { get; }

        public bool ShowRepairButton
        {
            get => _showRepairButton;
            set => SetProperty(ref _showRepairButton, value);
        }

        public SumStateConfigViewModel(
            ISizerGlobalization globalization, 
            ISumStateController controller, 
            ICommand resetCommand,
            ICommand repairCommand) : base(globalization, controller)
        {
            // Both commands must be DelegateCommand instances. OnSumStateInformationChanged casts
            // them, so any other ICommand throws InvalidCastException there.
            ResetCommand = resetCommand;
            RepairCommand = repairCommand;
        }
        
        protected override void OnSumStateInformationChanged(object sender, System.EventArgs e)
        {
            // The base handling runs first so that DimensioningStateIsError and BugIconIsVisible
            // are current before they are read below.
            base.OnSumStateInformationChanged(sender, e);

            ((DelegateCommand)ResetCommand).RaiseCanExecuteChanged();
            ((DelegateCommand)RepairCommand).RaiseCanExecuteChanged();
            
            // The button shows only when repair can execute and there is a dimensioning error or a
            // visible bug icon. For example, repair enabled with no error and no bug icon keeps
            // the button hidden.
            ShowRepairButton = ((DelegateCommand)RepairCommand).CanExecute() && (DimensioningStateIsError || BugIconIsVisible);
        }
    }
}
