// LayerBaseViewModel: base of the layer manager's entries (device, network, transmission medium): name, selection and the visibility that the entry writes back to its element.
using Cyravex.Talnedor.Product.NetworkConfigurator.Core;
using Cyravex.Windows.Prism;

namespace Cyravex.Talnedor.Product.NetworkConfigurator.ViewModels.ConfiguratorLayer
{
    /// <summary>
    /// One entry of the layer manager. Switching IsVisible writes the visibility to the element
    /// through OnVisibilityStateChanged; ChangedOnlyDisplayVisibleState shows the element's state
    /// without writing it back.
    /// </summary>
    public abstract class LayerBaseViewModel : ViewModelBase
    {
        private bool _isSelected;
        private bool _isVisible;
        private string _name;

        /// <param name="layerTypeTextId">Text id of the kind of layer (device, network, transmission medium).</param>
        /// <param name="configuratorCore">The configurator core.</param>
        protected LayerBaseViewModel(string layerTypeTextId, ConfiguratorCore configuratorCore)
        {
            LayerTypeTextId = layerTypeTextId;
            ConfiguratorCore = configuratorCore;
            CanUpdateFromOutside = true;
        }

        protected ConfiguratorCore ConfiguratorCore { get; private set; }

        /// <summary>
        /// False while the layer writes to its element, so Refresh ignores the change notification
        /// that write raises.
        /// </summary>
        protected bool CanUpdateFromOutside { get; set; }

        public string LayerBaseElementId { get; protected set; }

        public string LayerTypeTextId { get; }

        public string LayerTypeText => ConfiguratorCore?.LocaleText.GetText(LayerTypeTextId);

        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                if (_isSelected == value)
                {
                    return;
                }

                _isSelected = value;
                RaisePropertyChanged(nameof(IsSelected));
            }
        }

        public bool IsVisible
        {
            get => _isVisible;
            set
            {
                if (_isVisible == value)
                {
                    return;
                }

                _isVisible = value;
                RaisePropertyChanged(nameof(IsVisible));
                OnVisibilityStateChanged(value);
            }
        }

        public string Name
        {
            get => _name;
            set
            {
                if (_name == value)
                {
                    return;
                }

                _name = value;
                RaisePropertyChanged(nameof(Name));
            }
        }

        /// <summary>
        /// Shows the given state without writing it to the element.
        /// </summary>
        protected void ChangedOnlyDisplayVisibleState(bool visibilityState)
        {
            if (_isVisible == visibilityState)
            {
                return;
            }

            _isVisible = visibilityState;
            RaisePropertyChanged(nameof(IsVisible));
        }

        /// <summary>
        /// The device, network or transmission medium the layer stands for (null after Reset).
        /// </summary>
        public abstract object GetLayerBaseElement();

        /// <summary>
        /// Writes the visibility the user chose to the element.
        /// </summary>
        protected abstract void OnVisibilityStateChanged(bool visibilityState);

        public override void Refresh()
        {
            base.Refresh();
            RaisePropertyChanged(nameof(LayerTypeText));
        }

        public override void Reset()
        {
            ConfiguratorCore = null;
            base.Reset();
        }
    }
}
