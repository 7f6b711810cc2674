using Desktop.Common.Infrastructure.Globalization;
using Shared.CE.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.ConfigurationEngineInterface;
using System.Windows.Input;

namespace Desktop.CE.UI.Frontend.ViewModels
{
    /// <summary>
    /// Sum state view with a repair action. The RepairCommand must be a Prism DelegateCommand,
    /// because Update casts it to that type.
    /// </summary>
    public class SumStateConfigViewModel : SumStateViewModel
    {
        #region Properties
        private bool _showRepairButton;

        public SumStateConfigViewModel(ICommand repairCommand, ISizerDesktopGlobalization globalization, IControlUnitAdapter controlUnitAdapter, bool hasConfig) : base(globalization, controlUnitAdapter, hasConfig)
        {
            RepairCommand = repairCommand;
        }

        public ICommand RepairCommand { get; }

        /// <summary>
        /// Controls the visibility of the repair button.
        /// This repair button is only visible when the config is corrupt, but with the option to repair it.
        /// If some error occurs during the repairing, the repair button should be hidden to avoid a repair loop.
        /// </summary>
        public bool ShowRepairButton
        {
            get => _showRepairButton;
            set => SetProperty(ref _showRepairButton, value);
        }
        #endregion

        internal override void Update(IConfiguration configuration, bool hasConfig)
        {
            // CanExecuteChanged is raised after the base state is set, so bound buttons re-query
            // CanExecute against the new state.
            base.Update(configuration, hasConfig);
            ((Microsoft.Practices.Prism.Commands.DelegateCommand)RepairCommand).RaiseCanExecuteChanged();
            // The repair button shows only when repair is possible, a config exists, and the
            // configuration is either in error or missing. A missing configuration is what makes
            // the bug icon visible.
            ShowRepairButton = ((Microsoft.Practices.Prism.Commands.DelegateCommand)RepairCommand).CanExecute() && HasConfig && (DimensioningStateIsError || BugIconIsVisible);
        }
    }
}
