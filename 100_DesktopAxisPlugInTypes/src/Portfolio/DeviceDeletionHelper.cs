/*
 * Decides which devices and which gearbox group to delete from an axis when its portfolio settings
 * change to a target configuration. The current settings are read from the axis's stored
 * properties and compared with the target, field by field. Each detected difference adds the
 * matching device types, found among the axis's devices, to a set that is keyed by device id. A
 * switch between linear and non-linear motor solutions also marks the axis's first group for
 * deletion.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Plugin;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Shared.Base.GuidPool;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;

namespace Desktop.Axis.PlugIn.Types.Portfolio
{
    /// <summary>
    /// Verwaltet das Löschen von Devices/Gruppen in einer Portfolio-Entscheidung
    /// </summary>
    public static class DeviceDeletionHelper
    {
        /// <summary>Liest einen Enum-Wert aus dem PropertyContainer </summary>
        private static T GetEnumValue<T>(IReadOnlyPropertyContainer propertyContainer, string propertyName)
            where T : struct, Enum
        {
            // RestoreEnum yields a nullable, so a property that is missing or unreadable surfaces
            // here as an exception instead of falling back to the enum's default value.
            var value = propertyContainer.RestoreEnum<T>(propertyName);
            if (!value.HasValue) throw new InvalidOperationException("Property not found: " + propertyName);
            return value.Value; // garantiert nicht null, falls HasValue true
        }

        /// <summary>Erstellt Settings aus IReadOnlyExtensibleGroup anhand der Antriebsachse</summary>
        private static DeletionRelevantPortfolioSettings CreateFromAxis(IReadOnlyExtensibleGroup axis)
        {
            // Every listed property must be present on the axis, otherwise reading the current
            // settings fails; the two gearbox booleans throw an InvalidOperationException with no
            // message.
            var result = new DeletionRelevantPortfolioSettings
            {
                AxisDriveType = GetEnumValue<AxisDriveType>(axis, "AxisDriveType"),
                MotorSolution = GetEnumValue<MotorSolution>(axis, "MotorSolution"),
                Mounting = GetEnumValue<PortfolioFcMounting>(axis, "FcMounting"),
                Installation = GetEnumValue<PortfolioInstallation>(axis, "Installation"),
                Gearbox = new GearboxPortfolio
                {
                    IsEnabled = axis.RestoreBool("GearboxRequired") ?? throw new InvalidOperationException(),
                    IsPlanetaryEnabled = axis.RestoreBool("GearboxPlanetaryRequired") ?? throw new InvalidOperationException(),
                    Coupling = GetEnumValue<GearboxCoupling>(axis, "GearboxCoupling"),
                    GearboxCategory = GetEnumValue<GearboxCategory>(axis, "GearboxCategory"),
                    GearboxOutputDirection = GetEnumValue<GearboxOutputDirection>(axis, "GearboxOutputDirection"),
                    GearboxPlanetaryCategory = GetEnumValue<GearboxPlanetaryCategory>(axis, "GearboxPlanetaryCategory"),
                }
            };
            return result;
        }

        private static bool IsDriveSystemNeeded(
            DeletionRelevantPortfolioSettings current,
            DeletionRelevantPortfolioSettings target)
        {
            // This is true when the two classification results differ, so it reports a change in
            // either direction, not whether the target itself needs a drive system.
            return PortfolioSelectionConsequences.ArePortfolioData4DriveSystem(
                                current.AxisDriveType,
                                current.Installation,
                                current.Mounting)
                            != PortfolioSelectionConsequences.ArePortfolioData4DriveSystem(
                                target.AxisDriveType,
                                target.Installation,
                                target.Mounting);
        }

        private static bool HasElvConverterIntegratedStateChanged(AxisDriveType current, AxisDriveType target)
        {
            // This is true only for a direct switch between the two extra-low-voltage variants, in
            // either direction; Integrated to External is true, while Integrated to Integrated or
            // any other pair is false.
            return current == AxisDriveType.ExtraLowVoltageIntegratedAxis && target == AxisDriveType.ExtraLowVoltageExternalAxis
                   || current == AxisDriveType.ExtraLowVoltageExternalAxis && target == AxisDriveType.ExtraLowVoltageIntegratedAxis;
        }

        private static void AddIfExists(
            Dictionary<string, IReadOnlyDevice> dictionary,
            IReadOnlyList<IReadOnlyDevice> devices,
            Guid deviceTypeId)
        {
            // Only the first device of the given type is taken. The stored id string is compared
            // with Guid.ToString(), which gives the lowercase hyphenated form, so an id stored in
            // another format does not match.
            var device = devices.FirstOrDefault(x => x.DeviceType.DeviceTypeId == deviceTypeId.ToString());
            // Several branches add the same device types, and Dictionary.Add would throw on a
            // duplicate key, so a device that is already collected is skipped.
            if (device != null && !dictionary.ContainsKey(device.Id))
                dictionary.Add(device.Id, device);
        }

        /// <summary>Ermittelt die Items, die gelöscht werden müssen</summary>
        public static (IReadOnlyDevice[] DevicesForDeletion, IReadOnlyGroup? GearboxForDeletion) GetItemsThatNeedToBeDeleted(
            IReadOnlyExtensibleGroup axis,
            DeletionRelevantPortfolioSettings targetPortfolioSettings,
            ModelType? currentModelType)
        {
            // The key is the device id, so a device flagged by more than one branch is returned
            // once.
            Dictionary<string, IReadOnlyDevice> deviceDictionary = new();
            IReadOnlyGroup? gearboxForDeletion = null;

            var currentPortfolioSetting = CreateFromAxis(axis);
            // The devices are read once into an array and then searched by every AddIfExists call.
            var devices = axis.GetDevices().ToArray();

            // Wechsel der Antriebsart
            if (currentPortfolioSetting.AxisDriveType != targetPortfolioSettings.AxisDriveType)
            {
                AddIfExists(deviceDictionary, devices, Guids4Plugin.MotorModuleDeviceTypeId);
                AddIfExists(deviceDictionary, devices, Guids4Plugin.FrequencyConverterDeviceTypeId);
                AddIfExists(deviceDictionary, devices, Guids4Plugin.DriveSystemDeviceTypeId);
            }

            // Wechsel Drive-System notwendig
            if (IsDriveSystemNeeded(currentPortfolioSetting, targetPortfolioSettings)
                || HasElvConverterIntegratedStateChanged(currentPortfolioSetting.AxisDriveType, targetPortfolioSettings.AxisDriveType))
            {
                // Once the drive-system classification or the ELV variant changes, the motors,
                // drive system, motor module and frequency converter are all invalid.
                AddIfExists(deviceDictionary, devices, Guids4Plugin.AlienMotorDeviceTypeId);
                AddIfExists(deviceDictionary, devices, Guids4Plugin.RotaryMotorDeviceTypeId);
                AddIfExists(deviceDictionary, devices, Guids4Plugin.DriveSystemDeviceTypeId);
                AddIfExists(deviceDictionary, devices, Guids4Plugin.MotorModuleDeviceTypeId);
                AddIfExists(deviceDictionary, devices, Guids4Plugin.FrequencyConverterDeviceTypeId);
            }

            // Motor oder Gearbox geändert
            if (currentPortfolioSetting.MotorSolution != targetPortfolioSettings.MotorSolution
                || !currentPortfolioSetting.Gearbox.Equals(targetPortfolioSettings.Gearbox))
            {
                // A change of motor solution or gearbox invalidates the motors and the drive
                // system, but not the converter or the motor module.
                AddIfExists(deviceDictionary, devices, Guids4Plugin.AlienMotorDeviceTypeId);
                AddIfExists(deviceDictionary, devices, Guids4Plugin.RotaryMotorDeviceTypeId);
                AddIfExists(deviceDictionary, devices, Guids4Plugin.DriveSystemDeviceTypeId);

                // A null model type counts as not linear.
                bool currentIsLinear = currentModelType == ModelType.LinearModel;
                bool targetIsLinear = targetPortfolioSettings.MotorSolution == MotorSolution.Linear;

                // XOR marks the gearbox only when exactly one side is linear; a LinearModel with a
                // Linear target keeps it, while a null model with a Linear target deletes it. The
                // first group is taken, or null if there is none.
                if (currentIsLinear ^ targetIsLinear)
                    gearboxForDeletion = axis.GetGroups()?.FirstOrDefault();
            }

            // The gearbox stays null unless the linear switch above occurred.
            return (deviceDictionary.Values.ToArray(), gearboxForDeletion);
        }
    }
}
