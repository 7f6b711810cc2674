/*
 * Base class for the per-controller creators that fill the result project with devices and
 * articles. The constructor reads controller, protocol and network type from the model's "System"
 * options once, and Create picks the subclass from the controller string. Subclasses call
 * CreateArticleRowsDevices with their own component callback. For each row, that loop creates the
 * component device and passes its antenna rows to CreateAllAntennasWithAccessory. That method
 * calls CreateAntennaWithCable once per antenna count, which puts the antenna and accessory
 * articles on the component device or on a new NetworkSecurity device. Problems are reported by
 * adding error keys to the calculator's ErrorMessages.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Cyravex.Business;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Text;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.TelecontrolConfigurator;
using Cyravex.Talnedor.Product.TelecontrolConfigurator.Helpers;

namespace Cyravex.Talnedor.Product.TelecontrolConfigurator.Core.DeviceCreators
{
    public abstract class DeviceCreator
    {
        protected DeviceCreator(ResultCalculatorBase resultCalculator)
        {
            ResultCalculator = resultCalculator;

            var deviceType = resultCalculator.CurrentModel.TryGetValueFromOption("System",
                "Controller");

            // The controller value "CompactRtu3000C" is stored as device type "CompactRtu", and
            // all other values are kept as they are. Create still switches on the raw
            // "CompactRtu3000C".
            DeviceType = deviceType == "CompactRtu3000C" ? "CompactRtu" : deviceType;

            // These are read once at construction, so later changes to the model are not seen by
            // this instance.
            Protocol = resultCalculator.CurrentModel.TryGetValueFromOption("System", "Protocol");
            NetworkType = resultCalculator.CurrentModel.TryGetValueFromOption("System", "NetworkType");
        }

        protected string DeviceType { get; private set; }

        protected string NetworkType { get; private set; }

        protected string Protocol { get; private set; }

        protected ResultCalculatorBase ResultCalculator { get; }

        public abstract void CreateNetworkComponents(BackgroundWorker worker);

        public abstract void CreateObligatoryDevicesWithArticles(BackgroundWorker worker);

        /// <summary>
        /// Returns null for any controller string not listed, so callers must handle a null
        /// creator.
        /// </summary>
        public static DeviceCreator Create(string deviceType, ResultCalculatorBase resultCalculator)
        {
            switch (deviceType)
            {
                case "S7_1200":
                    return new S71200DeviceCreator(resultCalculator);
                case "S7_1500":
                    return new S71500DeviceCreator(resultCalculator);
                case "S7_300":
                    return new S300DeviceCreator(resultCalculator);
                case "S7_400":
                    return new S400DeviceCreator(resultCalculator);
                case "ET200_SP":
                    return new Et200SpDeviceCreator(resultCalculator);
                case "CompactRtu3000C":
                    return new CompactRtuDeviceCreator(resultCalculator);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Walks the antenna rows in order and skips rows whose antenna article option has no
        /// value. The factor option's value gives the number of antennas to create for the row, and
        /// a value of 0 creates none.
        /// </summary>
        private void CreateAllAntennasWithAccessory(List<UserSelectionConfiguratorListElement> antennaOptionRows, Device componentDevice, bool withoutFirstAntenna = false)
        {
            for (int antennaRowIndex = 0; antennaRowIndex < antennaOptionRows.Count; antennaRowIndex++)
            {
                var antennaOptionRow = antennaOptionRows[antennaRowIndex];

                var antennaAmountOption = ResultCalculator.CurrentModel.GetAntennaItemAntennasFactorOption(antennaOptionRow);

                var antennaOption = ResultCalculator.CurrentModel.GetAntennaItemAntennasMlfbOption(antennaOptionRow);
                if (antennaOption.HasValue)
                {
                    var antennaAccessories = ResultCalculator.CurrentModel.GetAntennaItemAntennasAccessoriesList(antennaOptionRow);

                    var accessoriesMlfb = UserSelectionConfiguratorListHelper.GetOrderedChildren(ResultCalculator.CurrentModel, antennaAccessories).Select(item =>
                        ResultCalculator.CurrentModel.GetAntennaItemAntennasAccessoriesMlfbOption(item).Value).ToList();

                    for (int antennaAmount = 0; antennaAmount < antennaAmountOption.Value; antennaAmount++)
                    {
                        // Only the very first antenna of the first row loses its antenna article
                        // when withoutFirstAntenna is set; its accessories are still added.
                        // Example: row factors 2 and 1 with the flag set give three calls, with
                        // createArticle false, true and true.
                        var createModem = !withoutFirstAntenna
                                          || antennaRowIndex != 0
                                          || antennaAmount != 0;
                        CreateAntennaWithCable(antennaOption.Value, accessoriesMlfb, componentDevice, createModem);
                    }
                }
            }
        }

        /// <summary>
        /// The NetworkSecurity factory is fetched on every call. A new NetworkSecurity device is
        /// created per antenna whenever there is no component device, or its type is neither
        /// NetworkSecurity nor RemoteNetworksDevice.
        /// </summary>
        private void CreateAntennaWithCable(string antenna, IEnumerable<string> accessories, Device componentDevice, bool createArticle)
        {
            var networkSecurityDeviceFactory = ResultCalculator.ServiceWrapper.DeviceFactoryService.GetFactory("NetworkSecurity", ResultCalculator.ResultSolutionGraph);
            var device = componentDevice != null && HasDeviceTypeForAntenna(componentDevice)
                             ? componentDevice :
                             CreateDevice(networkSecurityDeviceFactory, "NetworkSecurity");

            var deviceModifier = ResultCalculator.ServiceWrapper.DeviceFactoryService.GetDeviceModifier(ResultCalculator.ResultSolutionGraph, device);

            if (createArticle)
            {
                CreateArticle(deviceModifier, antenna);
            }

            // Accessories go on the same device as the antenna, and they are added even when the
            // antenna article itself is skipped.
            foreach (var accessory in accessories)
            {
                CreateArticle(deviceModifier, accessory);
            }
        }

        private static void CreateArticle(IDeviceModifier deviceModifier, string mlfb)
        {
            // An empty article number is treated as an unselected optional item and adds nothing.
            if (string.IsNullOrEmpty(mlfb)) //optional
                return;

            deviceModifier.AddArticleToAnySlot(mlfb);
        }

        protected static Article CreateArticle(IDeviceFactory deviceFactory, string mlfb)
        {
            // For an empty article number this returns null instead of an Article, so callers that
            // use the result depend on a non-empty number.
            if (string.IsNullOrEmpty(mlfb)) //optional
                return null;

            return deviceFactory.AddArticle(mlfb);
        }

        protected void CreateArticleRowsDevices(List<UserSelectionConfiguratorListElement> articleRows, Func<string, Device> createComponent, bool skipFirstAntenna = false)
        {
            for (int rowIndex = 0; rowIndex < articleRows.Count; rowIndex++)
            {
                var articleRow = articleRows[rowIndex];

                // The option is read from the whole model, not from the row. So every row with a
                // visible, valued option gets its own newly created component device.
                var networkcomponentOption = ResultCalculator.CurrentModel.GetNetworkComponentOption();

                Device device = null;

                if (networkcomponentOption.HasValue && networkcomponentOption.Visible)
                {
                    // When the option is hidden, device stays null and CreateAntennaWithCable
                    // creates NetworkSecurity devices for the antennas.
                    device = createComponent.Invoke(networkcomponentOption.Value);
                }
                else if (networkcomponentOption.Visible)
                {
                    // A visible option without a value skips the row's antennas, and the same
                    // error key is added once for each such row.
                    ResultCalculator.ErrorMessages.Add("TelecontrolConfigurator.ErrorMessage.NoNetworkComponentForCp");
                    continue;
                }

                var antennaItemAntennasList = ResultCalculator.CurrentModel.GetAntennaItemAntennasList(articleRow);

                var antennaOptionRows = UserSelectionConfiguratorListHelper.GetOrderedChildren(ResultCalculator.CurrentModel, antennaItemAntennasList).ToList();

                // The skipFirstAntenna flag applies only to the first row.
                var skip = skipFirstAntenna && (rowIndex == 0);

                CreateAllAntennasWithAccessory(antennaOptionRows, device, skip);
            }
        }

        protected Device CreateDevice(IDeviceFactory deviceFactory, string deviceType)
        {
            // The new device is named from the display text of its device type and added to the
            // main project.
            var deviceName = ResultCalculator.ServiceWrapper.GetDeviceTypeText(deviceType);
            return deviceFactory.CreateDevice(ResultCalculator.MainProject, deviceName);
        }

        protected string GetNetworkComponentDeviceType(string networkComponent)
        {
            // The checks run in a fixed priority order. For example, an article allowed for both
            // RemoteNetworksDevice and NetworkSecurity yields RemoteNetworksDevice, and an article
            // matching none yields an empty string.
            var allowedDeviceTypes =
                ResultCalculator.ServiceWrapper.ProductService.GetDeviceTypeIdsForArticle(networkComponent, EditionsFilterMode.None).ToList();

            if (allowedDeviceTypes.Contains("TelecontrolDevice"))
            {
                return "TelecontrolDevice";
            }
            if (allowedDeviceTypes.Contains("RemoteNetworksDevice"))
            {
                return "RemoteNetworksDevice";
            }
            if (allowedDeviceTypes.Contains("NetworkSecurity"))
            {
                return "NetworkSecurity";
            }

            return string.Empty;
        }

        private static bool HasDeviceTypeForAntenna(Device componentDevice)
        {
            // Antennas can be attached directly only to these two device types.
            return componentDevice.DeviceTypeId == "NetworkSecurity"
                   || componentDevice.DeviceTypeId == "RemoteNetworksDevice";
        }
    }
}
