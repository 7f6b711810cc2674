/*
 * Presents one device's DC 24 V values in the properties panel and lets the user open the infeed
 * settings popup for it. The constructor registers the view model as an observer of the
 * configurator's change tracking manager. Every tracked change then calls UpdateProperties, which
 * re-raises change notifications so bindings pull fresh values from the calculation service and
 * the device's property bag; Reset detaches the observer again. Refresh and RefreshIfSameObject
 * swap in another device only when its Id differs, then re-announce the values and re-evaluate the
 * edit command. Most getters read Device directly, so a device must be set before they are bound.
 */
using Cyravex.Talnedor.Product.NetworkConfigurator.Dc24VoltDetails.Views;
using System;
using System.Globalization;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.DesignPatterns;
using Cyravex.Talnedor.Product.NetworkConfigurator.Core;
using Cyravex.Talnedor.Product.NetworkConfigurator.Dc24VoltDetails.ViewModels;
using Cyravex.Windows.Prism.Popup;
using Microsoft.Practices.Prism.Commands;
using Device = Cyravex.Business.SelectionTool.Model.Device;
using NetworkInterface = Cyravex.Business.SelectionTool.Model.Network.NetworkInterface;

namespace Cyravex.Talnedor.Product.NetworkConfigurator.ViewModels.AdditionalInformation.Properties
{
    /// <summary>
    /// ViewModel for the properties of a device relevant to DC 24 V.
    /// </summary>
    internal class Dc24VoltDevicePropertiesViewModel : InformationBaseViewModel, IObserver
    {
        #region Fields / Backing fields

        /// <summary>
        /// Backing field for Device; it is set by the constructor and later replaced only through
        /// Refresh.
        /// </summary>
        private Business.SelectionTool.Model.Device _device;

        #endregion

        #region Constructor

        public Dc24VoltDevicePropertiesViewModel(ConfiguratorCore configuratorCore, Business.SelectionTool.Model.Device device)
            : base(configuratorCore, string.Empty)
        {
            _device = device;
            // Once attached, the instance receives change callbacks until Reset detaches it.
            ConfiguratorCore.ChangeTracking.Manager.Attach(this);

            EditCommand = new DelegateCommand(OnEditCommandExecute, OnEditCommandCanExecute);

            // Raises the initial notifications so that already created bindings read the values
            // again.
            UpdateProperties();
        }

        #endregion

        #region Public methods

        /// <summary>
        /// If set to true the current adjustments are editable in the UI.
        /// </summary>
        public bool CanModifyCurrents => ConfiguratorCore.Dc24VoltCalculationService.AreCurrentsDefinedByUser(Device);

        public string CurrentConsumption
        {
            get
            {
                // Null is returned when there is no device or when detailed calculation is
                // supported, so the computed consumption text only appears for devices without
                // detailed calculation.
                if (null == Device || IsEditable)
                {
                    return null;
                }

                var consumption = ConfiguratorCore.Dc24VoltCalculationService.GetCurrentConsumption(ConfiguratorCore.SolutionGraph, Device);
                // Formats with one decimal in the current culture, so 0.84 shows as "0.8 A" in a
                // dot-decimal culture.
                return string.Format(ConfiguratorCore.LocaleAppComponent.CurrentCulture, "{0:F1} A", consumption);
            }
        }

        public string CurrentConsumptionMax
        {
            get
            {
                if (null == Device || IsEditable)
                {
                    return null;
                }

                var consumptionMax = ConfiguratorCore.Dc24VoltCalculationService.GetCurrentConsumptionMax(ConfiguratorCore.SolutionGraph, Device);
                return string.Format(ConfiguratorCore.LocaleAppComponent.CurrentCulture, "{0:F1} A", consumptionMax);
            }
        }

        private Business.SelectionTool.Model.Device Device
        {
            get { return _device; }
            set
            {
                // Assigning the same reference does nothing. A new non-null device triggers a full
                // notification pass, while null is stored without notifying.
                if (value == _device)
                {
                    return;
                }

                _device = value;

                if (null != _device)
                {
                    UpdateProperties();
                }
            }
        }

        public string DeviceName
        {
            get
            {
                return this.Device.Name;
            }
            set
            {
                // Null, empty and whitespace-only names are ignored. Other names have surrounding
                // spaces trimmed, so "  PS 1 " becomes "PS 1".
                if (String.IsNullOrEmpty(value))
                {
                    return;
                }

                var trimmedValue = value.Trim();

                if (String.IsNullOrEmpty(trimmedValue))
                {
                    return;
                }

                this.Device.Name = trimmedValue;
                RaisePropertyChanged(nameof(DeviceName));
            }
        }

        public string DeviceTypeId => Device.DeviceTypeId;

        public DelegateCommand EditCommand { get; }

        /// <summary>
        /// Read from the device's property bag; any value that is not a string yields null.
        /// </summary>
        public string ErrorStatus => Device.GetProperty("Dc24VoltNetworkErrorStatus") as string;

        public string ErrorText
        {
            get
            {
                return null != Device
                    ? Dc24VoltNetworkHelper.GetDc24VoltNetworkErrorText(Device)
                    : null;
            }
        }

        public bool IsEditable => ConfiguratorCore.Dc24VoltCalculationService.SupportsDetailedCalculation(Device);

        public double? ModifiedPeakCurrent
        {
            get
            {
                // The stored value is converted with the invariant culture, so the number does not
                // depend on the user's locale.
                var rawValue = Device.GetProperty("ModifiedPeakCurrent");

                if (rawValue == null)
                {
                    return null;
                }

                return Convert.ToDouble(rawValue, CultureInfo.InvariantCulture);
            }
            set
            {
                // Null removes the entry from the device instead of storing a null value, which
                // makes the getter return null again.
                if (value == null)
                {
                    Device.RemoveProperty("ModifiedPeakCurrent");
                    return;
                }

                Device.SetProperty("ModifiedPeakCurrent", value, true);
            }
        }


        public double? ModifiedRatedCurrent
        {
            get
            {
                var rawValue = Device.GetProperty("ModifiedRatedCurrent");

                if (rawValue == null)
                {
                    return null;
                }

                return Convert.ToDouble(rawValue, CultureInfo.InvariantCulture);
            }
            set
            {
                if (value == null)
                {
                    Device.RemoveProperty("ModifiedRatedCurrent");
                    return;
                }

                Device.SetProperty("ModifiedRatedCurrent", value, true);
            }
        }

        /// <summary>
        /// Called by the change tracking manager for each change it reports. The arguments are
        /// ignored and all listed properties are re-announced.
        /// </summary>
        public void ObserverSubjectUpdated(object sender, object arg)
        {
            UpdateProperties();
        }

        #endregion

        #region Private methods

        private bool OnEditCommandCanExecute()
        {
            return IsEditable;
        }

        private void OnEditCommandExecute()
        {
            // Execute re-checks the condition because a command can be invoked without CanExecute
            // having been consulted.
            if (OnEditCommandCanExecute() == false)
            {
                return;
            }

            var viewModel = new InfeedSettingsPopupViewModel(ConfiguratorCore, Device);
            // No popup is shown when no popup service is available.
            ConfiguratorCore.PopupService?.ShowModal<InfeedSettingsPopupView>(viewModel);
        }

        /// <inheritdoc />
        public override bool IsIdentifiableStillInGraph()
        {
            if(Device == null)
            { return false; }
            // Lets the caller detect a device that has been removed from the solution graph.
            return ConfiguratorCore.SolutionGraph.ExistsIdentifiable(Device);
        }

        /// <inheritdoc />
        public override void Refresh(object newObject)
        {
            base.Refresh(newObject);

            Business.SelectionTool.Model.Device device = newObject as Business.SelectionTool.Model.Device;

            // Only a device with a different Id replaces the current one; another object with the
            // same Id leaves the existing reference in place.
            if (null != device && device.Id != Device.Id)
            {
                Device = device;
            }

            UpdateProperties();
            // IsEditable may have changed, so the edit command's enabled state is queried again.
            EditCommand.RaiseCanExecuteChanged();
        }

        /// <inheritdoc />
        public override void RefreshIfSameObject(object newObject)
        {
            var device = newObject as Business.SelectionTool.Model.Device;
            var networkInterface = newObject as NetworkInterface;

            if (null != networkInterface)
            {
                // A changed network interface is mapped to the device that owns it, so interface
                // edits also refresh this panel.
                device = Business.SelectionTool.Model.Network.NetworkHelper.GetDeviceForNetworkInterface(ConfiguratorCore.SolutionGraph, networkInterface);
            }

            if (null == device || device.Id != Device.Id)
            {
                return;
            }

            // A refresh only happens when the device is placed according to its DC 24 V
            // properties; changes to an unplaced device are ignored.
            if (device.Dc24VoltProperties.IsPlaced)
            {
                Refresh(device);
            }
        }

        /// <inheritdoc />
        public override void Reset()
        {
            // Detaching first stops further observer callbacks before the base class resets its
            // state.
            ConfiguratorCore.ChangeTracking.Manager.Detach(this);
            base.Reset();
        }

        private void UpdateProperties()
        {
            // CurrentConsumptionMax is raised together with the other values, so its binding
            // updates whenever they do.
            RaisePropertyChanged(nameof(CurrentConsumption));
            RaisePropertyChanged(nameof(CurrentConsumptionMax));
            RaisePropertyChanged(nameof(DeviceTypeId));
            RaisePropertyChanged(nameof(IsEditable));
            RaisePropertyChanged(nameof(ErrorStatus));
            RaisePropertyChanged(nameof(ErrorText));
            RaisePropertyChanged(nameof(ModifiedPeakCurrent));
            RaisePropertyChanged(nameof(ModifiedRatedCurrent));
        }

        #endregion
    }
}
