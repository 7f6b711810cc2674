using System.Collections.ObjectModel;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Frontend;
using Desktop.DCLink.UI.Backend.ControlSupplyModule;
using Desktop.Common.Infrastructure.Commons.NumericValue;
using Siemens.Sizer.UnitHandling.Ids;

namespace Desktop.DCLink.UI.Frontend.ViewModels.ControlSupplyModule
{
    /// <summary>
    /// Presents output current, total 24 V consumption and the reserve left between them for the
    /// control supply module.
    /// </summary>
    public sealed class CsmConfiguratorViewModel : Microsoft.Practices.Prism.Mvvm.BindableBase, IViewModel
    {
        private readonly ICsmConfiguratorController _controller;
        private string _name = string.Empty;

        /// <summary>
        /// Viewmodels containing the data shown for CSM device
        /// </summary>
        public ObservableCollection<CsmViewModelData> CsmViewModelData { get; }

        /// <summary>
        /// Name of the CSM Device
        /// </summary>
        public string Name
        {
            get => _name;
            private set => SetProperty(ref _name, value);
        }

        /// <summary>
        /// CsmConfiguratorViewModel Constructor. Designed to be used for the DC LINK Structure.
        /// </summary>
        /// <param name="controller">the controller used to retrieve the data</param>
        public CsmConfiguratorViewModel(ICsmConfiguratorController controller)
        {
            // Starts with one entry of "not available" values so the view has a row to show before
            // the first DataChanged.
            CsmViewModelData = [new()];
            _controller = controller;
        }

        /// <summary>
        /// Initializes the controller
        /// </summary>
        public void Initialize()
        {
            // Subscribed before _controller.Initialize so a DataChanged raised while initializing
            // is not lost.
            _controller.DataChanged += OnDataChanged;
            _controller.Initialize();
        }

        /// <summary>
        /// Deinitializes the controller
        /// </summary>
        public void Deinitialize()
        {
            _controller.DataChanged -= OnDataChanged;
            _controller.Deinitialize();
        }

        private void OnDataChanged(object sender, System.EventArgs e)
        {
            Update();
        }

        /// <summary>
        /// Updates the UI
        /// </summary>
        private void Update()
        {
            var actual = _controller.OutputCurrent;
            var consumption = _controller.Total24vConsumption;
            // The collection always holds exactly one entry; clear-and-add replaces the row
            // instead of adding a second one.
            CsmViewModelData.Clear();
            CsmViewModelData.Add(new(
                new NumericOutputValue(actual, Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Current, "ID_NotAvailable", Siemens.Sizer.UnitHandling.Ids.UnitId.Ampere),
                new NumericOutputValue(consumption, Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Current, "ID_NotAvailable", Siemens.Sizer.UnitHandling.Ids.UnitId.Ampere),
                new NumericOutputValue(actual - consumption, Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Current, "ID_NotAvailable", Siemens.Sizer.UnitHandling.Ids.UnitId.Ampere)
                ));

            // Name is set after the values, so a name change is announced only once the new row is
            // in place.
            Name = _controller.CsmName;
        }
    }
}
