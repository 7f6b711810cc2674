/*
 * Shows a motor module's consumption as a single group node. Initialize subscribes to the
 * controller's OnChanged before initializing it, so a change raised during initialization already
 * fills Consumers. Each change clears the collection and adds one node built from the controller's
 * current consumers.
 */
using Desktop.Common.UI.Frontend;
using Desktop.Converter.UI.Backend.MotorModule.Controllers;
using Desktop.Converter.UI.Frontend.Common.ViewModels;
using Microsoft.Practices.Prism.Mvvm;
using System.Collections.ObjectModel;

namespace Desktop.Converter.UI.Frontend.MotorModule.ViewModels
{
    public sealed class MotorModuleConsumptionPropertiesViewModel : BindableBase, IViewModel
    {
        private readonly MotorModuleConsumptionPropertiesController _controller;
        private readonly string _name;
        private readonly string _deviceTypeName;

        public MotorModuleConsumptionPropertiesViewModel(MotorModuleConsumptionPropertiesController controller, string name, string deviceTypeName)
        {
            this._controller = controller;
            this._name = name;
            this._deviceTypeName = deviceTypeName;
        }

        public ObservableCollection<ConverterConsumptionGroupNodeViewModel> Consumers { get; } = new ObservableCollection<ConverterConsumptionGroupNodeViewModel>();

        /// <summary>
        /// The controller is deinitialized before the handler is detached, so changes it raises
        /// while deinitializing still reach this view model.
        /// </summary>
        public void Deinitialize()
        {
            this._controller.Deinitialize();
            this._controller.OnChanged -= this.OnConsumersChanged;
        }

        public void Initialize()
        {
            this._controller.OnChanged += this.OnConsumersChanged;

            this._controller.Initialize();
        }

        /// <summary>
        /// Rebuilds the collection instead of updating it in place. After any change, Consumers
        /// holds exactly one node, named from the name and device type given at construction.
        /// </summary>
        private void OnConsumersChanged(object sender, System.EventArgs e)
        {
            this.Consumers.Clear();
            this.Consumers.Add(ConverterConsumptionGroupNodeViewModel.Create(this._name, this._controller.MotorModuleConsumers, this._deviceTypeName));
        }
    }
}
