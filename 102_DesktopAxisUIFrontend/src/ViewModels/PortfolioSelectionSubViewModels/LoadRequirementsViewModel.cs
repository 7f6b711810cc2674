/*
 * Exposes an axis's load figures (maximum speed, workload at that speed, maximum and effective
 * power) as NumericOutputValue properties, along with visibility flags. Values are pulled from the
 * controller in Initialize and again each time LoadRequirementsChanged fires. Each read builds new
 * objects, so the bindings are notified.
 */
namespace Desktop.Axis.UI.Frontend.ViewModels.PortfolioSelectionSubViewModels
{
    using System;

    using Microsoft.Practices.Prism.Mvvm;

    using Desktop.Axis.UI.Backend.PortfolioControllers.Interfaces;
    using Desktop.Common.Infrastructure.Commons.NumericValue;
    using Desktop.Common.UI.Frontend;

    using Siemens.Sizer.UnitHandling.Ids;

    public class LoadRequirementsViewModel : BindableBase, IViewModel
    {
        private readonly ILoadRequirementsController _controller;
        private NumericOutputValue _maxSpeed;
        private NumericOutputValue _maxWorkloadAtSpeed;
        private NumericOutputValue _effectivePower;
        private NumericOutputValue _maximumPower;
        private string _maxWorkloadAtSpeedTextId;
        private bool _visible;
        private bool _infoIconVisible;

        public bool InfoIconVisible
        {
            get => _infoIconVisible; set => SetProperty(ref _infoIconVisible, value);
        }

        /// <summary>
        /// Only stores the controller; nothing is read from it until Initialize.
        /// </summary>
        public LoadRequirementsViewModel(ILoadRequirementsController loadRequirementsController)
        {
            _controller = loadRequirementsController;
        }

        /// <summary>
        /// Unsubscribes before the controller is torn down, so its Deinitialize cannot trigger
        /// another read.
        /// </summary>
        public void Deinitialize()
        {
            _controller.LoadRequirementsChanged -= _controller_LoadRequirementsChanged;
            _controller.Deinitialize();
        }

        /// <summary>
        /// The controller is initialized before the subscription, so a change it raises during
        /// Initialize is not handled. The ReadController call right after still picks up its state.
        /// </summary>
        public void Initialize()
        {
            _controller.Initialize();
            _controller.LoadRequirementsChanged += _controller_LoadRequirementsChanged;
            ReadController();
        }

        private void _controller_LoadRequirementsChanged(object sender, EventArgs e)
        {
            ReadController();
        }

        /// <summary>
        /// Each value is given the ID_NotAvailable text id. MaxSpeed also receives the controller's
        /// unit id. The speed and workload unit groups come from the controller, while both powers
        /// use the fixed POWER group.
        /// </summary>
        private void ReadController()
        {
            MaxSpeed = new NumericOutputValue(
                _controller.MaxSpeed,
                _controller.MaxSpeedUnitGroupId,
                "ID_NotAvailable",
                _controller.MaxSpeedUnitId);
            MaxWorkloadAtSpeed = new NumericOutputValue(
                _controller.MaxWorkloadAtSpeed,
                _controller.MaxWorkloadAtSpeedUnitGroupId,
                "ID_NotAvailable");
            MaximumPower = new NumericOutputValue(
                _controller.MaximumPower,
                UnitGroupId.POWER,
                "ID_NotAvailable");
            EffectivePower = new NumericOutputValue(
                _controller.EffectivePower,
                UnitGroupId.POWER,
                "ID_NotAvailable");
            Visible = _controller.Visible;
            InfoIconVisible = _controller.InfoIconVisible;
            MaxWorkloadAtSpeedTextId = _controller.MaxWorkloadAtSpeedTextId;
        }

        public NumericOutputValue MaxSpeed
        {
            get => _maxSpeed; set => SetProperty(ref _maxSpeed, value);
        }
        public NumericOutputValue MaxWorkloadAtSpeed
        {
            get => _maxWorkloadAtSpeed; set => SetProperty(ref _maxWorkloadAtSpeed, value);
        }
        public NumericOutputValue EffectivePower
        {
            get => _effectivePower; set => SetProperty(ref _effectivePower, value);
        }
        public NumericOutputValue MaximumPower
        {
            get => _maximumPower; set => SetProperty(ref _maximumPower, value);
        }
        public bool Visible
        {
            get => _visible;
            // NoLoadVisible is set to the opposite value, and its change is raised on every
            // assignment, even when Visible itself did not change.
            set
            {
                 SetProperty(ref _visible, value);
                 NoLoadVisible = !value;
                 OnPropertyChanged(() => NoLoadVisible);
            }
        }
        public string MaxWorkloadAtSpeedTextId
        {
            get => _maxWorkloadAtSpeedTextId; set => SetProperty(ref _maxWorkloadAtSpeedTextId, value);
        }

        /// <summary>
        /// Setting it directly raises no change; the Visible setter both sets it and raises the
        /// change.
        /// </summary>
        public bool NoLoadVisible { get; set; }
    }
}
