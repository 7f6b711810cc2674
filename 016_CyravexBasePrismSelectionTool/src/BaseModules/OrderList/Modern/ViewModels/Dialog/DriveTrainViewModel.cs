/*
 * Popup offering two ways out: going back to the order list, or continuing the export without
 * drive trains. Both close the popup as Declined, so the caller tells them apart only by
 * IsExportWithoutDriveTrainSelected.
 */
namespace Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.ViewModels.Dialog
{
    using Cyravex.Windows.Prism;
    using Cyravex.Windows.Prism.Popup;

    internal class DriveTrainViewModel : BasePopupViewModel
    {
        #region Properties

        public DelegateCommand BackToOrderListCommand { get; private set; }

        public DelegateCommand ExportWithoutDriveTrainsCommand { get; private set; }

        /// <summary>
        /// Set from outside to show or hide the second option.
        /// </summary>
        public bool IsExportWithoutDriveTrainsVisible { get; set; }

        public bool IsExportWithoutDriveTrainSelected { get; private set; }

        #endregion Properties

        #region Methods

        protected override void RefreshCommands()
        {
            base.RefreshCommands();
            // Null-conditional because the commands exist only between RegistCommands and
            // UnregistCommands.
            BackToOrderListCommand?.RaiseCanExecuteChanged();
            ExportWithoutDriveTrainsCommand?.RaiseCanExecuteChanged();
        }

        protected override void RegistCommands()
        {
            base.RegistCommands();
            BackToOrderListCommand = new DelegateCommand(OnBackToOrderListCommandExecute);
            ExportWithoutDriveTrainsCommand = new DelegateCommand(OnExportWithoutDriveTrainsCommandExecute);
        }

        protected override void UnregistCommands()
        {
            base.UnregistCommands();
            BackToOrderListCommand = null;
            ExportWithoutDriveTrainsCommand = null;
        }

        protected virtual void OnBackToOrderListCommandExecute()
        {
            ClosePopup(PopupCloseStates.Declined);
        }

        protected virtual void OnExportWithoutDriveTrainsCommandExecute()
        {
            // Set before closing so the flag is already true when the caller reacts to the close.
            IsExportWithoutDriveTrainSelected = true;
            ClosePopup(PopupCloseStates.Declined);
        }

        #endregion Methods
    }
}
