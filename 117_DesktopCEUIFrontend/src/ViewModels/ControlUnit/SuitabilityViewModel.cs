/*
 * Lists the control unit's suitability details, copied from the suitability controller. Initialize
 * starts the controller, subscribes to SuitabilityStateChanged and runs the handler once directly,
 * so the list shows the current state before the first event. Each later event swaps in a fresh
 * copy.
 */
using Desktop.CE.UI.Backend.ControlUnitControllers.ControllerInterfaces;
using Desktop.Common.UI.Frontend;
using Microsoft.Practices.Prism.Mvvm;
using Shared.Common.UI.Backend.Suitability;
using System;
using System.ComponentModel;

namespace Desktop.CE.UI.Frontend.ViewModels.ControlUnit
{
    public class SuitabilityViewModel : BindableBase, IViewModel
    {
        #region Fields
        private readonly IControlUnitSuitabilityController _controller;

        protected BindingList<SuitabilityDetail> _suitabilities;
        #endregion

        #region Properties
        public BindingList<SuitabilityDetail> Suitabilities
        {
            get => _suitabilities;
            private set => SetProperty(ref _suitabilities, value);
        }
        #endregion

        #region Construction
        public SuitabilityViewModel(IControlUnitSuitabilityController controller)
        {
            _controller = controller;
            // Starts as an empty list so bindings have a non-null source before Initialize runs.
            _suitabilities = new BindingList<SuitabilityDetail>();
        }
        #endregion Construction

        #region Initialization

        public void Initialize()
        {
            _controller.Initialize();
            _controller.SuitabilityStateChanged += OnControlUnitSuitabilityValidationStateChanged;            

            // Passing null for both arguments works because the handler never reads them.
            OnControlUnitSuitabilityValidationStateChanged(null, null);
        }

        private void OnControlUnitSuitabilityValidationStateChanged(object sender, EventArgs e)
        {
            // Each call builds a new BindingList from the controller's collection, so the bound
            // list is replaced as a whole rather than updated item by item.
            Suitabilities = new BindingList<SuitabilityDetail>(_controller.SuitabiltyCollection);
        }

        #endregion Initialization

        #region Deinitialization

        public void Deinitialize()
        {
            _controller.SuitabilityStateChanged -= OnControlUnitSuitabilityValidationStateChanged;
            _controller.Deinitialize();
        }

        #endregion Deinitialization
    }
}
