/*
 * Adds a repair command and a ShowRepairButton flag to the motor-module sum-state view model. The
 * flag is recomputed each time the sum-state information changes.
 */
using Desktop.Common.UI.Backend;
using Desktop.Common.UI.Frontend.ViewModels;
using Desktop.Converter.Infrastructure.Globalization;
using Desktop.Converter.UI.Backend.MotorModule.Controllers;
using System;
using System.Windows.Input;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.UI.Backend.Controller;
using Microsoft.Practices.Prism.Commands;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.Converter.DomainServices.Interfaces.Common;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Converter.UI.Frontend.MotorModule.ViewModels
{
    /// <summary>
    /// Dies ist die ViewModel-Klasse für den Konfigurationszusammenfassungsstatus eines Achs-Konverters.
    /// </summary>
    public class MotorModuleSumStateConfigViewModel : MotorModuleSumStateViewModel
    {
        #region Privates Datenfeld

        /// <summary>
        /// False until the first sum-state change has been handled.
        /// </summary>
        private bool _showRepairButton;

        #endregion Privates Datenfeld


        #region Konstruktor

        public MotorModuleSumStateConfigViewModel(MotorModuleSumStateController controller, ICommand repairCommand,  ISizerDesktopGlobalization globalization)
            : base(controller, globalization)
        {
            // This command must be a non-generic DelegateCommand, because
            // OnSumStateInformationChanged casts it to that type.
            RepairCommand = repairCommand;
        }

        #endregion


        #region Öffentliche Eigenschaften

        /// <summary>
        /// The repair converter configuration command
        /// </summary>
        public ICommand RepairCommand { get; }

        public bool ShowRepairButton
        {
            get { return _showRepairButton; }
            set { SetProperty(ref _showRepairButton, value); }
        }

        #endregion Öffentliche Eigenschaften


        #region Private Methoden

        /// <summary>
        /// The base handler runs first; then DimensioningStateIsError and BugIconIsVisible are
        /// read. The button shows only if the command can execute and at least one of these is
        /// true. Example: CanExecute true, no dimensioning error and the bug icon visible gives
        /// true. CanExecute false always gives false.
        /// </summary>
        protected override void OnSumStateInformationChanged(object sender, EventArgs e)
        {
            base.OnSumStateInformationChanged(sender, e);

            ((DelegateCommand) RepairCommand).RaiseCanExecuteChanged();
            ShowRepairButton = ((DelegateCommand) RepairCommand).CanExecute() && (DimensioningStateIsError || BugIconIsVisible);
        }

        #endregion Private Methoden
    }
}
