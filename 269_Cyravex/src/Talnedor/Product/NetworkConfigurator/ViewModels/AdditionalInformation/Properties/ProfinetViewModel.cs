/*
 * View model for the Profinet properties of one network interface: address, subnet mask, media
 * redundancy, whether its device acts as an IO device, and which IO controller it is assigned to.
 * RefreshInternal rereads all of these from the solution graph and product service at construction
 * and on every Refresh, with _updateBusinessModel switched off so that assigning the properties
 * does not write back. Outside a refresh, setting IsIoDevice calls IoControllerHelper.SetIoDevice
 * and choosing a controller executes an UpdateConnectionCommand, while the address and mask
 * setters write straight into the interface. IsIoDevice must be known before UpdateIoController
 * runs, because it decides whether the controller list holds only the empty entry or every
 * possible controller.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Cyravex.Base.Prism.SelectionTool.Commands.Business;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Talnedor.Product.NetworkConfigurator.Core;
using Cyravex.Talnedor.Product.NetworkConfigurator.ViewModels.Configurator;

namespace Cyravex.Talnedor.Product.NetworkConfigurator.ViewModels.AdditionalInformation.Properties
{
    public class ProfinetViewModel : NetworkTypeBaseViewModel
    {
        #region constructors

        public ProfinetViewModel(ConfiguratorCore configuratorCore, NetworkInterface networkInterface) :
            base(configuratorCore, networkInterface)
        {
            RefreshInternal();
        }

        #endregion

        #region properties

        //shows the profinet properties GUI if IsIoDevice or IsIoDeviceEnabled is checked instead of ProfinetControllerView
        private bool _areIoPropertiesVisible;

        /// <summary>
        /// Computed only in RefreshInternal: true when this interface is the device's first
        /// Profinet interface and that interface can make the device an IO device.
        /// </summary>
        public bool AreIoPropertiesVisible
        {
            get
            {
                return _areIoPropertiesVisible;
            }

            set
            {
                _areIoPropertiesVisible = value;

                RaisePropertyChanged("AreIoPropertiesVisible");
            }
        }

        public IPAddress CurrentAddress
        {
            get
            {
                if (!string.IsNullOrEmpty(
                        CurrentNetworkInterface.Address))
                    return IPAddress.Parse(
                        CurrentNetworkInterface.Address);
                return IPAddress.Any;
            }

            set
            {
                if (CurrentNetworkInterface.Address == value.ToString())
                    return;

                CurrentNetworkInterface.Address = value.ToString();

                RaisePropertyChanged("CurrentAddress");
            }
        }

        private IoControllerViewModel _currentIoController;

        /// <summary>
        /// Selected entry of IoControllers; the empty entry, created with a null controller, is
        /// passed to the command as NewController = null.
        /// </summary>
        public IoControllerViewModel CurrentIoController
        {
            get
            {
                return _currentIoController;
            }

            set
            {
                //wpf combobox could, but here we fire the binding change manually
                //event is called manually to switch off the event propagation to businesslogic
                //e.g. in filled constructor
                if (_ignoreCurrentIoControllerChange)
                    return;

                if (_currentIoController == value)
                    return;

                _currentIoController = value;

                RaisePropertyChanged("CurrentIoController");

                // False during RefreshInternal, so restoring the current controller from the model
                // does not issue a connection update.
                if (_updateBusinessModel)
                {
                    var command = new UpdateConnectionCommand
                    {
                        IoDevice = Device,
                        NewController = value?.Device
                    };

                    command.Execute(null);
                }
            }
        }

        /// <summary>
        /// Looked up in the graph on every access, so it always follows the current interface's
        /// parent device.
        /// </summary>
        public Device Device => ConfiguratorCore.SolutionGraph.GetParent<Device>(CurrentNetworkInterface);

        private bool _hasMediaRedundancyProtocol;

        public bool HasMediaRedundancyProtocol
        {
            get
            {
                return _hasMediaRedundancyProtocol;
            }

            set
            {
                _hasMediaRedundancyProtocol = value;

                RaisePropertyChanged("HasMediaRedundancyProtocol");
            }
        }

        private bool _ignoreCurrentIoControllerChange;

        private bool _updateBusinessModel = true;

        private List<IoControllerViewModel> _ioControllers;

        /// <summary>
        /// While the list is swapped, _ignoreCurrentIoControllerChange blocks selection writes that
        /// the bound control may push back when its items change; UpdateIoController sets the real
        /// selection afterwards.
        /// </summary>
        public List<IoControllerViewModel> IoControllers
        {
            get
            {
                return _ioControllers;
            }

            set
            {
                _ignoreCurrentIoControllerChange = true;

                _ioControllers = value;

                RaisePropertyChanged("IoControllers");

                _ignoreCurrentIoControllerChange = false;
            }
        }

        private bool _isIoControllerEnabled;

        public bool IsIoControllerEnabled
        {
            get
            {
                return _isIoControllerEnabled;
            }

            set
            {
                _isIoControllerEnabled = value;

                RaisePropertyChanged("IsIoControllerEnabled");
            }
        }

        private bool _isIoDevice;

        /// <summary>
        /// Outside a refresh, toggling this writes the IO device state to the model through
        /// IoControllerHelper.SetIoDevice; it does not rebuild the controller list itself.
        /// </summary>
        public bool IsIoDevice
        {
            get
            {
                return _isIoDevice;
            }

            set
            {
                _isIoDevice = value;

                RaisePropertyChanged("IsIoDevice");

                if (_updateBusinessModel)
                    IoControllerHelper.SetIoDevice(ConfiguratorCore.SolutionGraph, ConfiguratorCore.ProductService, Device,
                        value);
            }
        }

        //Mlfbs which switch can not  be changed are pushed to false
        private bool _isIoDeviceEnabled;

        /// <summary>
        /// Set in RefreshInternal: false when the IO properties are hidden, when the article is
        /// always an IO device, or for device type "SitopPsu8600".
        /// </summary>
        public bool IsIoDeviceEnabled
        {
            get
            {
                return _isIoDeviceEnabled;
            }

            set
            {
                _isIoDeviceEnabled = value;

                RaisePropertyChanged("IsIoDeviceEnabled");
            }
        }

        /// <summary>
        /// Same handling as CurrentAddress: an empty mask reads as IPAddress.Any, and the setter
        /// stores the text and notifies only on change.
        /// </summary>
        public IPAddress Subnetmask
        {
            get
            {
                if (string.IsNullOrEmpty(CurrentNetworkInterface.SubnetMask))
                    return IPAddress.Any;

                return IPAddress.Parse(CurrentNetworkInterface.SubnetMask);
            }

            set
            {
                if (CurrentNetworkInterface.SubnetMask == value.ToString())
                    return;

                CurrentNetworkInterface.SubnetMask = value.ToString();

                RaisePropertyChanged("Subnetmask");
            }
        }

        #endregion

        #region public Methods

        /// <summary>
        /// The base refresh runs first so CurrentNetworkInterface refers to the new interface
        /// before the state is rebuilt from it.
        /// </summary>
        public override void Refresh(NetworkInterface networkInterface)
        {
            base.Refresh(networkInterface);
            RefreshInternal();
        }

        #endregion

        #region private methods

        /// <summary>
        /// Refreshes the viewModel without triggering the business model.
        /// </summary>
        private void RefreshInternal()
        {
            //object should not be changed directly there will be repaired elements if needed
            _updateBusinessModel = false;

            // Only the device's first Profinet interface carries the IO settings; on any other
            // interface AreIoPropertiesVisible is false, which also makes IsIoDevice and
            // IsIoDeviceEnabled false.
            var mainProfinetcontrollerInterface =
                IoControllerHelper.GetFirstProfinetNetworkInterface(ConfiguratorCore.SolutionGraph, ConfiguratorCore.ProductService, Device);

            AreIoPropertiesVisible = mainProfinetcontrollerInterface != null &&
                                     CurrentNetworkInterface == mainProfinetcontrollerInterface &&
                                     IoControllerHelper.CanBeIoDevice(ConfiguratorCore.SolutionGraph, ConfiguratorCore.ProductService, Device,
                                         mainProfinetcontrollerInterface);

            IsIoDevice = AreIoPropertiesVisible &&
                         IoControllerHelper.IsIoDevice(ConfiguratorCore.SolutionGraph, ConfiguratorCore.ProductService, Device);

            // The article may be null; SetMrp then reports no media redundancy.
            var article = NetworkHelper.GetArticleForNetworkInterface(ConfiguratorCore.SolutionGraph,
                CurrentNetworkInterface);

            IsIoDeviceEnabled = AreIoPropertiesVisible &&
                                !IoControllerHelper.IsArticleAlwaysIoDevice(ConfiguratorCore.SolutionGraph, ConfiguratorCore.ProductService,
                                    article, Device.DeviceTypeId) &&
                                "SitopPsu8600" != Device.DeviceTypeId; //PowerSupply has questionable status

            UpdateIoController();
            SetMrp(article);

            // Turned back on before the notifications, which only make the view reread the values
            // and change nothing in the model.
            _updateBusinessModel = true;
            RaisePropertyChanged("SelectedRunningMode");
            RaisePropertyChanged("Networks");
            RaisePropertyChanged("CurrentNetwork");
            RaisePropertyChanged("CurrentNetworkInterface");
            RaisePropertyChanged("CurrentAddress");
            RaisePropertyChanged("Subnetmask");
        }

        /// <summary>
        /// Reads the article's "Mrp" property value as a boolean; without an article the value
        /// stays false.
        /// </summary>
        private void SetMrp(Article article)
        {
            var mrp = false;
            if (article != null)
                mrp = ConfiguratorCore.ProductService.GetArticlePropertyValue(article.Mlfb, "Mrp").AsBool();

            HasMediaRedundancyProtocol = mrp;
        }

        /// <summary>
        /// When the device is not an IO device, the combo box is disabled and holds only the empty
        /// entry, which is selected. Otherwise it lists the empty entry followed by every possible
        /// controller and selects the entry whose Device equals the current controller; if no entry
        /// matches, FirstOrDefault yields null as the selection.
        /// </summary>
        private void UpdateIoController()
        {
            //IoControllers
            if (!IsIoDevice)
            {
                //if is no Io Device, controllers are disabled and shows only empty element
                IsIoControllerEnabled = false;

                IoControllers = new List<IoControllerViewModel>
                {
                    new IoControllerViewModel(ConfiguratorCore.LocaleText, null)
                };

                // UpdateIoController runs only inside RefreshInternal, so _updateBusinessModel is
                // false here and this selection is not sent to the model.
                CurrentIoController = IoControllers.First();
            }
            else
            {
                //IoControllers Combobox
                IsIoControllerEnabled = true;

                var ioControllerViewModels = new List<IoControllerViewModel>
                {
                    //add empty io controller
                    new IoControllerViewModel(ConfiguratorCore.LocaleText, null)
                };

                var devices = IoControllerHelper.GetPossibleIoControllers(ConfiguratorCore.SolutionGraph, ConfiguratorCore.ProductService, Device);
                ioControllerViewModels.AddRange(
                    devices.Select(controller => new IoControllerViewModel(ConfiguratorCore.LocaleText, controller)));

                IoControllers = ioControllerViewModels;

                var device = IoControllerHelper.GetCurrentIoController(ConfiguratorCore.SolutionGraph, ConfiguratorCore.ProductService, Device);

                CurrentIoController = IoControllers.FirstOrDefault(
                    viewModel => viewModel.Device == device);
            }
        }

        #endregion
    }

}
