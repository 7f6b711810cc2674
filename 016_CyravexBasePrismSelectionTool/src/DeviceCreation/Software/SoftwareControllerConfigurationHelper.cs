/*
 * Finds software controller article numbers in the product catalog by matching controller type,
 * delivery type, failsafe flag and an IPC package property. GetMlfb does the core lookup.
 * GetDeliveryTypes and GetSoftwareControllerTypes call it once for each candidate and keep only
 * the candidates that resolve to a non-blank article number. GetExistingIpc separately picks IPC
 * devices in the solution graph that are compatible with a chosen controller article. The class
 * keeps no state, so every call queries the product service again.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.IPC;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Base.Prism.SelectionTool.DeviceCreation.Software
{
    public static class SoftwareControllerConfigurationHelper
    {
        /// <summary>
        /// These type keys are used as indexers into CpuTypeMapping and are checked against
        /// Failsafes in GetMlfb, so a key added here needs an entry in CpuTypeMapping or the lookup
        /// throws.
        /// </summary>
        public const string SoftwareControllerStandard1507 = "SoftwareController.S71507.Standard";
        public const string SoftwareControllerFailsafe1507 = "SoftwareController.S71507.Failsafe";

		public const string SoftwareControllerStandard1508 = "SoftwareController.S71508.Standard";
        public const string SoftwareControllerFailsafe1508 = "SoftwareController.S71508.Failsafe";

		public const string SoftwareControllerStandard1508T = "SoftwareController.S71508T.Standard";
        public const string SoftwareControllerFailsafe1508T = "SoftwareController.S71508T.Failsafe";

        /// <summary>
        /// Name of the article property whose value GetMlfb compares with the mapped delivery type.
        /// </summary>
        public const string DeliveryTypeKey = "DeliveryType";

		private const string DeliveryTypeDownload = "SoftwareController.DeliveryType.Download";
		private const string DeliveryTypeUpgradeDownload = "SoftwareController.DeliveryType.UpgradeDownload";
		public const string DeliveryTypeDvd = "SoftwareController.DeliveryType.DVD";

		public const string SafeKinematicsV17TextId = "ConfigurationWizard.ModuleAccessories.S7_1500_MicroMemoryCard.MemoryCard.RuntimeOption_SafeKinematicsSoftware.6ES7823-0FE02-1AA0";
		public const string SafeKinematicsV18TextId = "ConfigurationWizard.ModuleAccessories.S7_1500_MicroMemoryCard.MemoryCard.RuntimeOption_SafeKinematicsSoftware.6ES7823-0FE03-1AA0";
		public const string SafeKinematicsV19TextId = "ConfigurationWizard.ModuleAccessories.S7_1500_MicroMemoryCard.MemoryCard.RuntimeOption_SafeKinematicsSoftware.6ES7823-0FE04-1AA0";

		/// <summary>
		/// Checks Download, UpgradeDownload and DVD in that order and returns those for which
		/// GetMlfb finds at least one article for controllerType. The result can be empty, and each
		/// check repeats the full catalog query.
		/// </summary>
		public static List<string> GetDeliveryTypes(string controllerType, IProductService productService)
        {
            List<string> deliveryTypes = new List<string>
            {
				DeliveryTypeDownload,
				DeliveryTypeUpgradeDownload,
				DeliveryTypeDvd,
			};

            List<string> activeDeliveryTypes = new List<string>();

            foreach (string deliveryType in deliveryTypes)
            {
                string mlfb = GetMlfb(controllerType, deliveryType, productService);
				if (!string.IsNullOrWhiteSpace(mlfb))
                {
                    activeDeliveryTypes.Add(deliveryType);
                }
            }

            return activeDeliveryTypes;
        }

        /// <summary>
        /// Returns the Ids of IPC devices that can host the controller. The preselected device
        /// comes first if it is still compatible, followed by every compatible IPC that has no
        /// connections. A preselected device with no connections is therefore listed twice.
        /// </summary>
        public static IEnumerable<string> GetExistingIpc(IProductService productService, ISolutionGraph solutionGraph, UserSelectionConfiguratorOptionalString existingIpcOptionalString, string softwareControllerMlfb)
        {
            List<Device> possibleExistingDevices = [];
			IEnumerable<Device> ipcDevices = solutionGraph.GetIdentifiables<Device>().Where(device => productService.IsIpcDeviceType(device.DeviceTypeId));
            IEnumerable<string> compatibleIpcs = InvalidIpcMlfbsForSoftwareControllerHelper.GetCompatibleIpcs(softwareControllerMlfb, productService);
            // Keeps only the IPCs whose device type id appears in the compatible list for the
            // given controller article number.
            List<Device> existingDevices = ipcDevices.Where(ipcDevice => compatibleIpcs.Any(ipcDeviceType => ipcDeviceType == ipcDevice.DeviceTypeId)).ToList();
            
            // The preselected IPC is kept even when it already has connections, so the current
            // choice stays available.
            if (existingIpcOptionalString != null && existingIpcOptionalString.HasValue)
            {
                Device existingDevice = existingDevices.FirstOrDefault(ipc => ipc.Id == existingIpcOptionalString.Value);

                if (existingDevice != null)
                {
                    possibleExistingDevices.Add(existingDevice);
                }
            }

            foreach (Device ipc in existingDevices)
            {
                if (!ConnectionHelper.GetConnections(solutionGraph, ipc).Any())
                {
                    possibleExistingDevices.Add(ipc);
                }
            }

            return possibleExistingDevices.Select(device => device.Id);
        }

        /// <summary>
        /// An article matches only if its delivery type equals the mapped value, its failsafe flag
        /// equals whether type is listed in Failsafes, and its CPU property matches ignoring case.
        /// An unknown type or deliveryType key throws KeyNotFoundException from the mapping
        /// indexer.
        /// </summary>
        public static string GetMlfb(string type, string deliveryType, IProductService productService, bool withIpcPackage = false)
        {
			List<string> softwareVersions = GetSoftwareVersion(productService).ToList();
            string selectedDeliveryType =  InvalidIpcMlfbsForSoftwareControllerHelper.DeliveryTypeMapping[deliveryType];
            string selectedCpuType = InvalidIpcMlfbsForSoftwareControllerHelper.CpuTypeMapping[type];

			List<string> versionsFound = softwareVersions.Where(c => productService.GetArticlePropertyValue(c, DeliveryTypeKey).AsString() == selectedDeliveryType && 
																		IsFailsafe(c, productService) == InvalidIpcMlfbsForSoftwareControllerHelper.Failsafes.Contains(type) &&
                                                                        productService.GetArticlePropertyValue(c, "SoftwareControllerCpu").AsString().Equals(selectedCpuType, System.StringComparison.InvariantCultureIgnoreCase)).ToList();
            
            // Suppose A lacks WithIpcPackage and B has it. Asking with withIpcPackage set to true
            // returns B, and false returns A. If only B matches, a request with false falls back
            // to B, and the method returns null when nothing matches.
            return
				versionsFound.FirstOrDefault(m => productService.HasProperty(m, "WithIpcPackage") == withIpcPackage) ??
				versionsFound.FirstOrDefault();
        }

        public static List<string> GetSoftwareControllerTypes(string deliveryType, IProductService productService)
        {
            List<string> softwareControllerTypes = [SoftwareControllerStandard1507,
                                                    SoftwareControllerFailsafe1507,

													SoftwareControllerStandard1508,
													SoftwareControllerFailsafe1508,
													
                                                    SoftwareControllerStandard1508T,
                                                    SoftwareControllerFailsafe1508T];

			// A blank delivery type applies no filter, and all six keys are returned without
			// checking the catalog.
			if (!string.IsNullOrWhiteSpace(deliveryType))
            {
                return softwareControllerTypes.Where(controllerType => !string.IsNullOrWhiteSpace(GetMlfb(controllerType, deliveryType, productService))).ToList();
            }
            
            return softwareControllerTypes;
        }

        private static IEnumerable<string> GetSoftwareVersion(IProductService productService)
        {
            // Every lookup starts from the articles of the software controller device type that
            // also belong to the SoftwareController article group.
            return productService.GetArticlesForDeviceType("S7_1500_Software_Controller").Where(art => productService.IsMemberOfArticleGroup(art, "SoftwareController"));
        }

		private static bool IsFailsafe(string mlfb, IProductService productService)
        {
            return productService.GetArticlePropertyValue(mlfb, "IsFailsafe").AsBool();
        }

		/// <summary>
		/// Yields the safe kinematics text ids from newest to oldest: V19, then V18, then V17.
		/// </summary>
		public static IEnumerable<string> GetSafeKinematicsVersions()
		{
			yield return SoftwareControllerConfigurationHelper.SafeKinematicsV19TextId;
			yield return SoftwareControllerConfigurationHelper.SafeKinematicsV18TextId;
			yield return SoftwareControllerConfigurationHelper.SafeKinematicsV17TextId;
		}
	}
}
