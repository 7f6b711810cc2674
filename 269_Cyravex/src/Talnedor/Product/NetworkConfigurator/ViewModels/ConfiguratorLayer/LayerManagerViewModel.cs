/*
 * Keeps a list of layer view models for the devices, networks and transmission media that count as
 * placed, in step with the solution graph and with the core's selection. The constructor attaches
 * to change tracking with a filter, subscribes to selection changes, fills the layers from all
 * graph devices plus the core's changed identifiables, and only then creates the selection
 * command. Change notifications flow through ObserverSubjectUpdated into InvestigateChangedObject,
 * which adds, refreshes or removes layers. Selection runs both ways: the command writes a clicked
 * layer's element into the core, and a single core selection marks the matching layer, with
 * _isCurrentSeleted keeping the two paths from feeding each other.
 */
using Cyravex.Base.Prism.SelectionTool.Helper;
using Cyravex.Business.SelectionTool;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Collections;
using Cyravex.DesignPatterns;
using Cyravex.Graph;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.NetworkConfigurator.Core;
using Cyravex.Windows.Prism;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Cyravex.Talnedor.Product.NetworkConfigurator.ViewModels.ConfiguratorLayer
{
    /// <summary>
    ///  The layer manager view model.
    /// </summary>
    public class LayerManagerViewModel : ViewModelBase, IObserver
    {
        #region Private Fields

        private ConfiguratorCore _configuratorCore;
        /// <summary>
        /// Re-entrancy flag shared by OnSelectedObjectsChanged and OnSingleSelectionCommandExecute.
        /// While it is true, a selection coming from the core is ignored, and the command does not
        /// write the selection back; the command resets it to false at its end.
        /// </summary>
        private bool _isCurrentSeleted = false;
        private ObservableCollection<LayerBaseViewModel> _layers;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="LayerManagerViewModel"/> class.
        /// </summary>
        /// <param name="configuratorCore">The configurator Core.</param>
        public LayerManagerViewModel(ConfiguratorCore configuratorCore)
        {
            _configuratorCore = configuratorCore;

            // NotificationFilter is passed with the observer; it keeps only groups whose first
            // element is a device, network or transmission medium.
            _configuratorCore.ChangeTracking.Manager.Attach(this, NotificationFilter);

            _configuratorCore.SelectedObjectsChanged += OnSelectedObjectsChanged;

            FillLayerObjects();
            RegistCommands();
        }

        #endregion

        #region AttachedView

        public ObservableCollection<LayerBaseViewModel> Layers
        {
            get { return _layers ?? (_layers = new ObservableCollection<LayerBaseViewModel>()); }
        }

        /// <summary>
        /// Gets the commands the select element.
        /// </summary>
        public DelegateCommand<LayerBaseViewModel> SingleSelectionCommand { get; private set; }

        /// <summary>
        /// Creates the layer base element.
        /// </summary>
        /// <param name="identifiable">the identifiable.</param>
        private void CreateLayerViewModel(object identifiable)
        {
            // Reached only for objects IsIdentifiablePlaced accepted, which are always one of the
            // three types below, so the exception at the end is not reached from
            // InvestigateChangedObject.
            if (identifiable is Device)
            {
                Layers.Add(new DeviceLayerViewModel(identifiable as Device, _configuratorCore));
                return;
            }
            if (identifiable is Network)
            {
                Network network = identifiable as Network;
                // Networks of this type may count as placed but get no layer, so each later
                // investigation of them comes back here and returns again.
                if (network.NetworkType == "Dc24VoltRedundancy")
                    return;
                Layers.Add(new NetworkLayerViewModel(network, _configuratorCore));
                return;
            }
            if (identifiable is ITransmissionMedium)
            {
                Layers.Add(new TransmissionMediumLayerViewModel(identifiable as ITransmissionMedium, _configuratorCore));
                return;
            }

            throw new NetworkConfiguratorException("Unknown identifiable type");
        }

        /// <inheritdoc />
        public override void Dispose()
        {
            // The null check lets Dispose run again without touching the released core; layers are
            // reset but remain in Layers.
            if (_configuratorCore != null)
            {
                _configuratorCore.ChangeTracking.Manager.Detach(this);
                _configuratorCore.SelectedObjectsChanged -= OnSelectedObjectsChanged;
            }

            _configuratorCore = null;

            UnregistCommands();

            foreach (var item in Layers)
            {
                item.Reset();
            }
        }

        #endregion

        #region Private Helper

        private void FillLayerObjects()
        {
            // Every device in the graph is examined, placed or not, followed by whatever the core
            // reports as changed.
            var allDevices = _configuratorCore.SolutionGraph.GetIdentifiables<Device>();
            InvestigateChangedObject(allDevices);

            var modulesAndNetworkes = _configuratorCore.GetChangedIdentifiables().ToList();
            if (modulesAndNetworkes.Any())
            {
                InvestigateChangedObject(modulesAndNetworkes);
            }
        }

        /// <summary>
        /// Investigates the changes to the mechanic objects in the layer controller:
        /// Add and remove new layeritem, set the visible state equal to the mechannic object
        /// </summary>
        /// <param name="identifiables">The identifiables.</param>
        private void InvestigateChangedObject(IEnumerable<object> identifiables)
        {
            // Does nothing for null or empty input, or once the core or its graph is gone, for
            // example after Dispose.
            if (identifiables == null || !identifiables.Any()) return;
            if (_configuratorCore == null || _configuratorCore.SolutionGraph == null) return;

            foreach (var identifiable in identifiables.Distinct().ToList())
            {
                var isPlaced = IsIdentifiablePlaced(identifiable);
                // Layers are matched by reference to their model object, not by id.
                var layerItem = Layers.FirstOrDefault(layer => layer.GetLayerBaseElement() == identifiable);
                // Outcomes: with no layer, a placed object gets one and an unplaced object is
                // skipped; an existing layer is refreshed while its object is in the graph and
                // placed, and otherwise removed. Example: a device whose network properties report
                // IsPlaced false loses its layer at the next notification about it.
                if (layerItem == null)
                {
                    if (isPlaced)
                    {
                        CreateLayerViewModel(identifiable);
                    }
                    continue;
                }

                // Graph membership is a reference comparison against the object cast to
                // Identifiable.
                var inGraph = _configuratorCore.SolutionGraph.Exists(ident => ident == (identifiable as Identifiable));

                if (inGraph && isPlaced)
                {
                    layerItem.Refresh();
                    continue;
                }

                Layers.Remove(layerItem);
            }
        }

        /// <summary>
        /// Placement rule per type: a device uses its network properties' IsPlaced, a network
        /// counts when its NetworkType is among the core's compatible types, a transmission medium
        /// always counts, and null or any other object never does.
        /// </summary>
        private bool IsIdentifiablePlaced(object identifiable)
        {
            if (identifiable == null)
            {
                return false;
            }

            if (identifiable is Device device)
            {
                return _configuratorCore.GetNetworkProperties(device).IsPlaced;
            }

            if (identifiable is Network network)
            {
                return _configuratorCore.GetCompatibleNetworkTypes().Contains(network.NetworkType);
            }

            if (identifiable is ITransmissionMedium)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Copies each group whose first element is a Device, Network or ITransmissionMedium into a
        /// new list; returns null when the subject has another shape or no group qualifies.
        /// </summary>
        public IEnumerable<IEnumerable<object>> NotificationFilter(object subject, object args)
        {
            if (subject is IEnumerable<IEnumerable<object>> identifiables)
            {
                var filteredIdentifiables = new List<IEnumerable<object>>();
                foreach (var item in identifiables)
                {
                    var identifiable = item.ToList();
                    var module = identifiable[0] as Device;
                    if (null != module)
                    {
                        filteredIdentifiables.Add(identifiable);
                    }
                    var network = identifiable[0] as Network;
                    if (null != network)
                    {
                        filteredIdentifiables.Add(identifiable);
                    }
                    var medium = identifiable[0] as ITransmissionMedium;
                    if (medium != null)
                    {
                        filteredIdentifiables.Add(identifiable);
                    }
                }
                if (0 < filteredIdentifiables.Count)
                {
                    return new List<IEnumerable<object>>(filteredIdentifiables);
                }
            }
            return null;
        }

        #region Event Handler

        /// <summary>
        /// Called when [selected objects changed].
        /// </summary>
        /// <param name="selectedObjects">The selected objects.</param>
        private void OnSelectedObjectsChanged(IEnumerable<object> selectedObjects)
        {
            // Ignores selections this class wrote back itself; only one selected object with a
            // matching layer marks a layer, and anything else leaves the layer selection
            // unchanged.
            if (_isCurrentSeleted) return;
            var selectedObjectsList = selectedObjects == null ? new List<object>() : selectedObjects.ToList();
            if (selectedObjectsList.Count != 1)
                return;
            var firstItem = selectedObjectsList.First();
            var selectedLayer = Layers.FirstOrDefault(layer => layer.GetLayerBaseElement() == firstItem);

            if (selectedLayer != null)
            {
                if (SingleSelectionCommand != null)
                {
                    // Raised before Execute so the command marks the layer without writing the
                    // selection back to the core; Execute lowers it again.
                    _isCurrentSeleted = true;
                    SingleSelectionCommand.Execute(selectedLayer);
                }
            }
        }

        #endregion

        #region CommandHandling

        /// <summary>
        /// Called when [single selection command].
        /// </summary>
        /// <param name="layer">The layers.</param>
        private bool OnSingleSelectionCommandCanExecute(LayerBaseViewModel layer)
        {
            return layer != null;
        }

        /// <summary>
        /// Called when [single selection command].
        /// </summary>
        /// <param name="layer">The layers.</param>
        private void OnSingleSelectionCommandExecute(LayerBaseViewModel layer)
        {
            if (layer == null) return;

            if (Layers == null)
            {
                _layers = new ObservableCollection<LayerBaseViewModel>();
            }

            Layers.ForEach(item => item.IsSelected = false);
            layer.IsSelected = true;
            var devices = layer.GetLayerBaseElement();

            // False means the call did not come from OnSelectedObjectsChanged, so the layer's
            // element becomes the core's selection; the flag is raised first so that if this
            // assignment raises SelectedObjectsChanged, the handler returns at its guard. Example:
            // executing the command on device D's layer sets SelectedObjects to a list holding D.
            if (!_isCurrentSeleted)
            {
                _isCurrentSeleted = true;
                // A null element gives an empty selection.
                _configuratorCore.SelectedObjects =
                    devices != null ? new List<object> { devices } : new List<object>();
            }
            _isCurrentSeleted = false;
        }

        #endregion

        #endregion

        #region IViewModel Members

        /// <summary>
        /// Refresh observable entities.
        /// </summary>
        public override void Refresh()
        {
        }

        /// <summary>
        /// Regist the commands.
        /// </summary>
        private void RegistCommands()
        {
            SingleSelectionCommand = new DelegateCommand<LayerBaseViewModel>(OnSingleSelectionCommandExecute,
                                                                      OnSingleSelectionCommandCanExecute);
        }

        /// <summary>
        /// Unregistes the commands.
        /// </summary>
        private void UnregistCommands()
        {
            SingleSelectionCommand = null;
        }

        #endregion

        #region IObserver Members

        /// <summary>
        /// Observer update notification.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="arg">The arg.</param>
        public void ObserverSubjectUpdated(object sender, object arg)
        {
            // Unlike NotificationFilter, this collects the first element of each qualifying group
            // rather than the group, and the else-if chain adds it at most once;
            // InvestigateChangedObject then updates the matching layers.
            if (sender is IEnumerable<IEnumerable<object>> identifiables)
            {
                var identifiableList = new List<object>();
                foreach (var item in identifiables)
                {
                    var identifiable = item.ToList();
                    if (identifiable[0] is Device)
                    {
                        Device module = identifiable[0] as Device;
                        identifiableList.Add(module);
                    }
                    else if (identifiable[0] is Network)
                    {
                        Network network = identifiable[0] as Network;
                        identifiableList.Add(network);
                    }
                    else if (identifiable[0] is ITransmissionMedium)
                    {
                        ITransmissionMedium transmission = identifiable[0] as ITransmissionMedium;
                        identifiableList.Add(transmission);
                    }
                }

                if (identifiableList.Any())
                {
                    InvestigateChangedObject(identifiableList);
                }
            }
        }

        #endregion
    }
}
