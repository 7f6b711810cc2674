/*
 * Holds the choices made in the existing-device dialog: a suggested name for a new device, a list
 * of existing devices with a selection, and two flags for the path the user takes. Init registers
 * the close and cancel commands. CanFinish gates the close command so that it only signals when
 * the active path has usable input.
 */
namespace Cyravex.SelectionTool.Program.Modules.ExistingDeviceSelector.ViewModel
{
    using Cyravex.Business.SelectionTool.Model;
    using Cyravex.Base.Windows.Prism;
    using Microsoft.Practices.Prism.Commands;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;

    internal class ExistingDeviceSelectorViewModel : DialogViewModelBase
    {
        #region Attributes

        /// <summary>
        /// Module name passed to the base class and matched by the module's subscription filter.
        /// </summary>
        public const string ApplikationModuleName = "ExistingDeviceSelector";
        private bool _createNewDevice;
        private string _deviceName;
        private Device _selectedDevice;
        private bool _addIntoExistingDevice;
        #endregion

        #region Constructors

        public ExistingDeviceSelectorViewModel(string suggestedDeviceName, IEnumerable<Device> existingDevices)
            : base(ApplikationModuleName)
        {
            // A null device sequence becomes an empty collection. The first device, or null when
            // there are none, is preselected, and creating a new device is on by default.
            ExistingDevices = new ObservableCollection<Device>(existingDevices ?? new List<Device>());
            SelectedDevice = ExistingDevices.FirstOrDefault();
            DeviceName = suggestedDeviceName;
            CreateNewDevice = true;
        }

        #endregion

        #region Properties
        public bool HasExistingDevices => ExistingDevices.Any();

        public bool CreateNewDevice
        {
            get => _createNewDevice;
            set
            {
                _createNewDevice = value;
                RaisePropertyChanged(nameof(CreateNewDevice));
            }
        }

        public bool AddIntoExistingDevice
        {
            get => _addIntoExistingDevice;
            set
            {
                _addIntoExistingDevice = value;
                RaisePropertyChanged(nameof(AddIntoExistingDevice));
            }
        }

        public string DeviceName
        {
            get => _deviceName;
            set
            {
                _deviceName = value;
                RaisePropertyChanged(nameof(DeviceName));
            }
        }

        public ObservableCollection<Device> ExistingDevices { get; }

        public Device SelectedDevice
        {
            get => _selectedDevice;
            set
            {
                _selectedDevice = value;
                RaisePropertyChanged(nameof(SelectedDevice));
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Clears the name, list and selection after the base disposal; the module reads
        /// SelectedDevice and DeviceName before it disposes.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            _deviceName = null;
            ExistingDevices.Clear();
            _selectedDevice = null;
        }

        /// <summary>
        /// CloseCommand and CancelCommand only exist after this call.
        /// </summary>
        public void Init()
        {
            RegistCommands();
        }

        public override void RegistCommands()
        {
            base.RegistCommands();

            CloseCommand = new DelegateCommand(OnCloseCommandExecute, CanFinish);
            // Cancel can always execute.
            CancelCommand = new DelegateCommand(() =>
                {
                    RaiseCommandSignal(CommandSignals.Cancel);
                }, () => true);
        }
        private void OnCloseCommandExecute()
        {
            // The condition is checked again on execution, not only through the command's
            // can-execute delegate.
            if (CanFinish())
            {
                RaiseCommandSignal(CommandSignals.Close);
            }
        }

        private bool CanFinish()
        {
            // For example, CreateNewDevice with DeviceName "   " trims to empty and fails.
            // AddIntoExistingDevice with a selected device passes whatever the name is.
            var addToExistingDatabase = AddIntoExistingDevice && null != SelectedDevice;
            var createNewDevice = CreateNewDevice && !string.IsNullOrEmpty(DeviceName) &&
                                  !string.IsNullOrEmpty(DeviceName.Trim());
            return addToExistingDatabase || createNewDevice;

        }
        #endregion
    }
}
