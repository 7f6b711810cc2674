using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Power;
using Desktop.Cable.UI.Common.ConnectionSelection.Power;
using Desktop.Common.UI.WpfDesignerHelper;
using Shared.Common.DomainModel.Commons.GuardClauses;
using System;

namespace Desktop.Cable.UI.Frontend.ViewModels.ConnectionSelection.Power
{
    /// <summary>
    /// View model for the user interface of power cables
    /// </summary>
    public sealed class PowerConnectionSelectionViewModel : ConnectionSelectionBaseViewModel
    {
        #region Members

        /// <summary>
        /// Controller with data and logic for cable selection.
        /// </summary>
        private IPowerConnectionSelectionController<PowerConnectionSelection> PowerConnectionSelectionController { get; }

        /// <summary>
        /// Member for PowerConnectionSelectionPreSelectionViewModel property
        /// </summary>
        private PowerConnectionSelectionPreSelectionViewModel _powerConnectionSelectionPreSelectionViewModel;

        /// <summary>
        /// Member for PowerConnectionSelectionCableViewModel property
        /// </summary>
        private PowerConnectionSelectionCableViewModel _powerConnectionSelectionCableViewModel;

        #endregion

        #region Constructor

        /// <summary>
        /// Creates a new instance of the viewmodel for the selection user interface of power cables
        /// </summary>
        /// <param name="powerConnectionSelectionController">Controller with data and logic for cable selection</param>
        public PowerConnectionSelectionViewModel(IPowerConnectionSelectionController<PowerConnectionSelection> powerConnectionSelectionController)
        {
            Precondition.IsNotNull(powerConnectionSelectionController, nameof(powerConnectionSelectionController));
            this.PowerConnectionSelectionController = powerConnectionSelectionController;

            // Both children get their controllers from the same selection controller so they act
            // on one connection.
            IPowerConnectionSelectionPreSelectionController powerConnectionSelectionPreSelectionController = this.PowerConnectionSelectionController.GetPowerConnectionSelectionPreSelectionController();
            this.PowerConnectionSelectionPreSelectionViewModel = new PowerConnectionSelectionPreSelectionViewModel(powerConnectionSelectionPreSelectionController);

            var powerConnectionSelectionCableController = this.PowerConnectionSelectionController.GetPowerConnectionSelectionCableController();
            this.PowerConnectionSelectionCableViewModel = new PowerConnectionSelectionCableViewModel(powerConnectionSelectionCableController);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the viewmodel of the pre-selection user interface of power cables
        /// </summary>
        public PowerConnectionSelectionPreSelectionViewModel PowerConnectionSelectionPreSelectionViewModel
        {
            get { return this._powerConnectionSelectionPreSelectionViewModel; }
            set { this.SetProperty(ref this._powerConnectionSelectionPreSelectionViewModel, value); }
        }

        /// <summary>
        /// Gets the viewmodel of the user interface for the selection of concrete power cables
        /// </summary>
        public PowerConnectionSelectionCableViewModel PowerConnectionSelectionCableViewModel
        {
            get { return this._powerConnectionSelectionCableViewModel; }
            set { this.SetProperty(ref this._powerConnectionSelectionCableViewModel, value); }
        }

        #endregion

        #region IDialogUpdateViewModel

        /// <summary>
        /// Resets the content of this viewmodel (or sub-viewmodels).
        /// </summary>
        public override void RefreshContent()
        {
            // Pre-selection is refreshed before the cable part; the null checks cover the
            // design-time constructor, which creates no children.
            this.PowerConnectionSelectionPreSelectionViewModel?.RefreshContent();
            this.PowerConnectionSelectionCableViewModel?.RefreshContent();
        }

        #endregion

        #region IDisposable

        /// <summary>
        /// Nothing to do
        /// </summary>
        public override void Dispose()
        {
        }

        #endregion

        #region Ctors

        /// <summary>
        /// for WPF designer only
        /// </summary>
        [System.Obsolete("use only for design mode", true)]
        public PowerConnectionSelectionViewModel()
        {
            BindableBaseThatMakeWpfDesignerHappy.AddAssemblyResolverOnlyForDesignMode(nameof(PowerConnectionSelectionViewModel));
        }

        #endregion

    }
}
