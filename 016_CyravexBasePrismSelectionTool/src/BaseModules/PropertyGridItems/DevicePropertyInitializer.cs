using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.PropertyGrid;
using Cyravex.Windows.Controls.PropertyGrid;
using PropertyChangedEventArgs = Cyravex.Windows.Controls.PropertyGrid.PropertyChangedEventArgs;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.PropertyGridItems
{
    /// <summary>
    /// Moves values between property grid items and device properties: it fills the grid from a
    /// device and writes edits back to the device.
    /// </summary>
    public class DevicePropertyInitializer
    {
        public event EventHandler<PropertyGridItemChangedEventArgs>? OnPropertyGridItemChanged;

        /// <summary>
        /// Initializes the property grid items with the corresponding values of the selected device.
        /// </summary>
        /// <param name="properties">The property grid items to initialize.</param>
        /// <param name="forDevice">The selected device.</param>
        public void InitializePropertyGridItems(IEnumerable<IPropertyGridItem> properties, Device forDevice)
        {
            foreach (IPropertyGridItem property in properties)
            {
                RestorePropertyFromDevice(property, forDevice);
            }
        }

        /// <summary>
        /// Sets the property of a device on property changed event for each PropertyGridItemNotificationObject in the provided enumeration.
        /// </summary>
        /// <param name="notificationProperties">The enumeration of PropertyGridItemNotificationObject.</param>
        /// <param name="device">The device to set the property on.</param>
        public void SetPropertyOnDeviceOnPropertyChanged(IEnumerable<PropertyGridItemNotificationObject> notificationProperties, Device device)
        {
            // Each call adds another handler, and the handler keeps the device alive; calling this
            // twice for the same items makes every edit be written and announced twice.
            foreach (NotificationObject property in notificationProperties)
            {
                property.PropertyChanged += (sender, e) =>
                {
                    OnPropertyGridItemChangedInternal(sender, e, device);
                };
            }
        }

        /// <summary>
        /// Handles the "PropertyChanged" event of an IPropertyGridItemNotificationObject.
        /// Sets the property of the corresponding Device object.
        /// </summary>
        /// <param name="sender">The object that raised the event.</param>
        /// <param name="e">The event arguments.</param>
        /// <param name="targetDevice">The Device object on which the property should be set.</param>
        private void OnPropertyGridItemChangedInternal(object? sender, System.ComponentModel.PropertyChangedEventArgs e, Device targetDevice)
        {
            if (sender is not PropertyGridItemNotificationObject propertyGridItemNotifcationObject)
            {
                return;
            }

            // Only CurrentValue changes are written to the device, but every property change
            // raises OnPropertyGridItemChanged.
            if (e.PropertyName == "CurrentValue")
            {
                StorePropertyOntoDevice(propertyGridItemNotifcationObject, targetDevice);
            }

            OnPropertyGridItemChanged?.Invoke(this, new PropertyGridItemChangedEventArgs(propertyGridItemNotifcationObject));
        }

        /// <summary>
        /// Sets a property on a device based on the given property grid item and device.
        /// </summary>
        /// <param name="property">The property grid item to be set on the device.</param>
        /// <param name="device">The device on which the property should be set.</param>
        public void StorePropertyOntoDevice(IPropertyGridItem property, Device device)
        {
            // Combo boxes hold an index as their current value, so they need their own translation
            // to the real value.
            if (property is IPropertyGridComboBoxItem propertyGridComboBoxItem)
            {
                StoreComboBoxPropertyOntoDevice(propertyGridComboBoxItem, device);
                return;
            }

            device.SetProperty(property.SettingName, property.CurrentValue);
        }

        /// <summary>
        /// Stores the selected value from a combo box item onto a target device.
        /// </summary>
        /// <param name="comboBoxItem">The selected combo box item.</param>
        /// <param name="targetDevice">The target device.</param>
        private void StoreComboBoxPropertyOntoDevice(IPropertyGridComboBoxItem comboBoxItem, Device targetDevice)
        {
            List<IPossibleValueItem> possibleValues = comboBoxItem.PossibleValuesEnumerable.ToList();
            // A value that is not a number leaves the device unchanged. Indexes of -1 or past the
            // end are also ignored; other negative indexes are not caught here and would throw.
            if (int.TryParse(comboBoxItem.CurrentValue, out int selectedIndex))
            {
                if (selectedIndex >= possibleValues.Count || selectedIndex == -1)
                {
                    return;
                }

                // For possible values [A, B, C], a current value of "1" stores B.
                IPossibleValueItem selectedEntry = possibleValues[selectedIndex];

                targetDevice.SetProperty(comboBoxItem.SettingName, selectedEntry.Value);
            }
        }

        /// <summary>
        /// Restores the value of a property grid item from the corresponding device property.
        /// </summary>
        /// <param name="property">The property grid item to restore.</param>
        /// <param name="device">The device from which to restore the value.</param>
        private void RestorePropertyFromDevice(IPropertyGridItem property, Device device)
        {
            if (property is IPropertyGridComboBoxItem propertyGridComboBoxItem)
            {
                RestoreComboBoxPropertyFromDevice(propertyGridComboBoxItem, device);
                return;
            }

            // A missing device property falls back to the item's default value.
            property.CurrentValue = device.GetProperty(property.SettingName)?.ToString() ?? property.DefaultValue;
        }

        /// <summary>
        /// Restores the current value of a combo box item based on the target device.
        /// </summary>
        /// <param name="comboBoxItem">The property grid combo box item.</param>
        /// <param name="targetDevice">The target device.</param>
        private void RestoreComboBoxPropertyFromDevice(IPropertyGridComboBoxItem comboBoxItem, Device targetDevice)
        {
            List<IPossibleValueItem> possibleValues = comboBoxItem.PossibleValuesEnumerable.ToList();
            object selectedValue = targetDevice.GetProperty(comboBoxItem.SettingName);
            // Matches by Equals on the stored object, so a value of a different type, such as 1
            // against "1", finds no entry and the default is used. Both Value and selectedValue
            // must be non-null for this to work.
            IPossibleValueItem? selectedEntry = possibleValues.FirstOrDefault(t => t.Value.Equals(selectedValue));
            // Stores the position of the entry as text, the reverse of
            // StoreComboBoxPropertyOntoDevice; for [A, B, C] with B stored, this gives "1".
            comboBoxItem.CurrentValue = selectedEntry != null ? possibleValues.IndexOf(selectedEntry).ToString() : comboBoxItem.DefaultValue;
        }

        /// <summary>
        /// Sets the properties of a device.
        /// </summary>
        /// <param name="device">The device to set properties for.</param>
        /// <param name="deviceProperties">A dictionary containing the properties to be set.</param>
        public void SetDeviceProperties(Device device, Dictionary<string, object?> deviceProperties)
        {
            foreach (KeyValuePair<string, object?> kvPair in deviceProperties)
            {
                device.SetProperty(kvPair.Key, kvPair.Value);
            }
        }

        /// <summary>
        /// Gets the properties of a device.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="properties">The collection of property grid items.</param>
        /// <returns>A dictionary containing the properties of the device.</returns>
        public Dictionary<string, object?> GetDeviceProperties(Device device, IEnumerable<IPropertyGridItem> properties)
        {
            Dictionary<string, object?> deviceProperties = new();
            foreach (IPropertyGridItem property in properties)
            {
                // Add throws if two items share a setting name. For combo boxes this holds the raw
                // device value, not the grid index.
                deviceProperties.Add(property.SettingName, device.GetProperty(property.SettingName));
            }

            return deviceProperties;
        }
    }
}
