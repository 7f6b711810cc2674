/*
 * Shows the performance text id of one line module, read from its properties controller.
 * Initialize starts the controller, subscribes to DevicePropertiesChanged and pulls the current
 * value once, so the property is filled before any change event arrives. Deinitialize unsubscribes
 * before stopping the controller.
 */
using Desktop.CE.UI.Backend.ControlUnitControllers.ControllerInterfaces;
using Desktop.Common.UI.Frontend;
using Microsoft.Practices.Prism.Mvvm;
using System;

namespace Desktop.CE.UI.Frontend.ViewModels.ControlUnit
{
    public sealed class LineModulePropertiesViewModel : BindableBase, IViewModel
    {
        #region Fields

        private readonly ILineModulePropertiesController _controller;

        private string _lineModulePerformanceTextId;

        #endregion Fields

        #region Properties

        public string LineModulePerformanceTextId
        {
            get => _lineModulePerformanceTextId; 
            private set => SetProperty(ref _lineModulePerformanceTextId, value);
        }

        #endregion Properties

        #region Construction

        public LineModulePropertiesViewModel(ILineModulePropertiesController controller)
        {
            _controller = controller;
        }

        #endregion Construction

        #region Initialization

        public void Initialize()
        {
            _controller.Initialize();
            _controller.DevicePropertiesChanged += OnPropertiesChanged;
            // Called directly with a null sender; the handler ignores its arguments and only reads
            // PerformanceTextId.
            OnPropertiesChanged(null, EventArgs.Empty);
        }

        #endregion Initialization

        #region Deinitialization

        public void Deinitialize()
        {
            _controller.DevicePropertiesChanged -= OnPropertiesChanged;
            _controller.Deinitialize();
        }

        #endregion Deinitialization

        #region Command Handling

        private void OnPropertiesChanged(object sender, EventArgs e)
        {
            LineModulePerformanceTextId = _controller.PerformanceTextId;
        }

        #endregion Command Handling
    }
}
