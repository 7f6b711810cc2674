// TransmissionMediumViewModel: a transmission medium (cable run of the physical view) drawn as a horizontal bar like a network: Y from the medium's
// stored position, X and width spanning the ports it connects; its visibility is the medium's NetworkingVisibility.
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Talnedor.Product.NetworkConfigurator.Core;

namespace Cyravex.Talnedor.Product.NetworkConfigurator.ViewModels.Configurator
{
    public class TransmissionMediumViewModel : ConfiguratorBaseViewModel
    {
        /// <summary>
        /// Width and left position of a medium without ports, as NetworkViewModel's default bar.
        /// </summary>
        private const double DefaultX = 20;
        private const double DefaultWidth = 40;

        /// <summary>
        /// A medium without a stored Y is placed at 20, as a network is.
        /// </summary>
        private const double DefaultY = 20;

        private bool _visibility;

        public TransmissionMediumViewModel(ITransmissionMedium transmissionMedium, ConfiguratorCore configuratorCore)
            : base(configuratorCore)
        {
            TransmissionMedium = transmissionMedium;
            // As in NetworkViewModel: the first refresh runs before the notify flags are set, so
            // building the view model raises no layout callbacks.
            RefreshNetworkingProperties();
            RegistCommands();
            NotifyPositionChanged = true;
            NotifyVisibilityChanged = true;
        }

        public ITransmissionMedium TransmissionMedium { get; private set; }

        public string MediumName => TransmissionMedium?.MediumName;

        public override bool Visibility
        {
            get => _visibility;
            protected internal set
            {
                _visibility = value;
                RaisePropertyChanged(nameof(Visibility));
            }
        }

        public override object GetNetworkComponent()
        {
            return TransmissionMedium;
        }

        public override void OnSelectedObjectsChanged(IEnumerable<object> selectedObjects)
        {
            IsSelected = ConfiguratorCore.SelectedObjects.OfType<ITransmissionMedium>().Contains(TransmissionMedium);
        }

        public override void Refresh()
        {
            RefreshNetworkingProperties();
        }

        public override void RefreshNetworkingProperties()
        {
            if (TransmissionMedium == null)
            {
                return;
            }

            RaisePropertyChanged(nameof(MediumName));

            if (Visibility != TransmissionMedium.NetworkingVisibility)
            {
                Visibility = TransmissionMedium.NetworkingVisibility;
                if (ConfiguratorLayoutHelper.VisibilityChanged != null && NotifyVisibilityChanged)
                {
                    ConfiguratorLayoutHelper.VisibilityChanged(TransmissionMedium);
                }
            }

            if (!Visibility)
            {
                return;
            }

            // Computed positions are not reported as a user move.
            NotifyPositionChanged = false;
            Y = TransmissionMedium.NetworkingPositionY ?? DefaultY;
            CalculateXDimension();
            NotifyPositionChanged = true;
        }

        private void CalculateXDimension()
        {
            var xPositions = ConfiguratorCore.SolutionGraph.GetPorts(TransmissionMedium)
                .Where(port => port != null)
                .Select(port => ConfiguratorLayoutHelper.GetAbsoluteXPosition(port))
                .ToList();

            if (!xPositions.Any())
            {
                X = DefaultX;
                Width = DefaultWidth;
                return;
            }

            // The bar runs from the leftmost to the rightmost port and is at least the default width.
            X = xPositions.Min();
            Width = System.Math.Max(xPositions.Max() - xPositions.Min(), DefaultWidth);
        }

        public override void RegistCommands()
        {
        }

        public override void UnregistCommands()
        {
        }

        public override void Dispose()
        {
            base.Dispose();
            TransmissionMedium = null;
        }
    }
}
