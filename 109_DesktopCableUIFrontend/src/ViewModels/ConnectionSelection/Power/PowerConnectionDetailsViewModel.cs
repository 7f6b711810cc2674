using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Power;
using Desktop.Cable.UI.Common.ConnectionSelection.Power;
using Desktop.Common.UI.WpfDesignerHelper;
using Shared.Common.DomainModel.Commons.GuardClauses;
using Shared.Common.Infrastructure.Globalization;
using System;

namespace Desktop.Cable.UI.Frontend.ViewModels.ConnectionSelection.Power
{
    /// <summary>
    /// ViewModel for the power cable check data of a specific connection
    /// </summary>
    public sealed class PowerConnectionDetailsViewModel : ConnectionDetailsBaseViewModel
    {
        /// <summary>
        /// Public constructor for the PowerConnectionDetailsViewModel.
        /// </summary>
        /// <param name="powerConnectionDetailsController">Controller for the power-specific connection details view</param>
        /// <param name="globalization">language translation service</param>
        public PowerConnectionDetailsViewModel(IPowerConnectionDetailsController<PowerConnectionSelection> powerConnectionDetailsController, ISizerGlobalization globalization)
        {
            // Globalization is not checked here, but the child viewmodels built below check it in
            // their own constructors.
            Precondition.IsNotNull(powerConnectionDetailsController, nameof(powerConnectionDetailsController));
            this.PowerConnectionDetailsController = powerConnectionDetailsController;
            // Both children take their controllers from the details controller, so they always
            // work on the same connection.
            this.LengthCheckDetailsViewModel = new LengthCheckDetailsViewModel(this.PowerConnectionDetailsController.GetPowerConnectionDetailsLengthCheckController(), globalization);
            this.PowerConnectionDetailsCurrentCheckViewModel = new PowerConnectionDetailsCurrentCheckViewModel(this.PowerConnectionDetailsController.GetPowerConnectionDetailsCurrentCheckController(), globalization);
        }

        /// <summary>
        /// Controller with the power-specific connection details.
        /// </summary>
        private IPowerConnectionDetailsController<PowerConnectionSelection> PowerConnectionDetailsController { get; }

        #region Public Members        

        /// <summary>
        /// The length check viewmodel.
        /// </summary>
        public LengthCheckDetailsViewModel LengthCheckDetailsViewModel { get; }

        /// <summary>
        /// The current check viewmodel.
        /// </summary>
        public PowerConnectionDetailsCurrentCheckViewModel PowerConnectionDetailsCurrentCheckViewModel { get; }

        #endregion

        #region IDisposable

        /// <summary>
        /// Nothing to do.
        /// </summary>
        public override void Dispose()
        {
        }

        #endregion

        #region IDialogUpdateViewModel

        /// <summary>
        /// Refreshes the length check and current check viewmodels.
        /// </summary>
        public override void RefreshContent()
        {
            // Children are refreshed in a fixed order, length check first, then current check,
            // while this viewmodel's own flag stays set for the whole pass.
            RefreshContentIsRunning = true;
            this.LengthCheckDetailsViewModel.RefreshContent();
            this.PowerConnectionDetailsCurrentCheckViewModel.RefreshContent();
            RefreshContentIsRunning = false;
        }

        #endregion

        #region Ctors

        /// <summary>
        /// for WPF designer only
        /// </summary>
        [Obsolete("use only for design mode", true)]
        public PowerConnectionDetailsViewModel()
        {
            BindableBaseThatMakeWpfDesignerHappy.AddAssemblyResolverOnlyForDesignMode(nameof(PowerConnectionDetailsViewModel));
        }

        #endregion

    }
}
