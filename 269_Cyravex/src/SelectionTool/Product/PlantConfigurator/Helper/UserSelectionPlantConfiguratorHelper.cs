using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.Helper
{
    /// <summary>
    /// Allows mapping between SelectionTool <see cref="Business.SelectionTool.Model.ISolutionGraph"/>
    /// and PlantConfigurator <see cref="Talnedor.Base.UserSelection.Engine.Model.UserSelectionConfigurator"/>
    /// </summary>
    internal static class UserSelectionPlantConfiguratorHelper
    {
        /// <summary>
        /// Collects all needed user selections from a SoftwareController device and its associated PowerSupply and IPC devices
        /// </summary>
        /// <param name="softwareController">the device</param>
        /// <param name="ipcDevice">Possibly associated IPC device</param>
        /// <returns>A collection of user selections</returns>
        public static IEnumerable<KeyValuePair<string, string>> CreateUserSelectionValuesS71500SoftwareController(
            Device softwareController,
            Device ipcDevice)
        {
            // Starts from the controller's stored selections; the empty fallback means a device
            // without stored selections yields an empty list rather than failing.
            var softwareControllerUserSelections = UserSelectionPersistenceHelper
                .GetUserSelections(softwareController, device => Enumerable.Empty<KeyValuePair<string, string>>(),
                    "UserSelections")
                .ToList();
            // Delivery type and controller type are always added with fixed values, whatever the
            // stored selections say, so a stored entry with the same key appears twice.
            softwareControllerUserSelections.Add(
                new KeyValuePair<string, string>("SoftwareControllerConfigurator.MainPage.DeliveryType",
                    "SoftwareController.DeliveryType.Download"));
            softwareControllerUserSelections.Add(
                new KeyValuePair<string, string>("SoftwareControllerConfigurator.MainPage.Type",
                    "SoftwareController.S71507.Standard"));

            // Without an IPC the association keys are left out entirely rather than set to false.
            if (null == ipcDevice)
            {
                return softwareControllerUserSelections;
            }

            // The association flag and the IPC id are added together, so the configurator always
            // sees an existing IPC whenever association is on.
            softwareControllerUserSelections.Add(new KeyValuePair<string, string>(
                "SoftwareControllerConfigurator.MainPage.AssociateWithIpc",
                bool.TrueString));

            softwareControllerUserSelections.Add(new KeyValuePair<string, string>(
                "SoftwareControllerConfigurator.MainPage.ExistingIpc",
                ipcDevice.Id));
            return softwareControllerUserSelections;
        }

        /// <summary>
        /// Sets the set of userselectionvalues to a device
        /// </summary>
        /// <param name="solutionGraph">Target Graph the device is part of</param>
        /// <param name="userSelections">Userselection paramters are needed before creating the device itself</param>
        /// <param name="device">Device to assign the userselections to</param>
        public static void SetUserSelectionValues(ISolutionGraph solutionGraph,
            IEnumerable<KeyValuePair<string, string>> userSelections, Device device)
        {
            // The association refers the device to itself; it is created up front but only added
            // when the device has no extension yet.
            var association = SolutionFactory.CreateIdentifiableAssociation(device, device);
            var deviceExtension = device.GetDeviceExtension(solutionGraph);

            // Adding only when no extension exists avoids attaching a second extension on repeated
            // calls.
            if (null == deviceExtension)
            {
                device.Add(association, solutionGraph);
            }

            // Selections are formatted before storing, so the property always holds the persisted
            // form, not the raw pairs.
            var formattedUserSelections = UserSelectionPersistenceHelper.GetFormattedUserSelections(userSelections);
            UserSelectionPersistenceHelper.SetUserSelectionsProperty(device, formattedUserSelections);
        }
    }
}
