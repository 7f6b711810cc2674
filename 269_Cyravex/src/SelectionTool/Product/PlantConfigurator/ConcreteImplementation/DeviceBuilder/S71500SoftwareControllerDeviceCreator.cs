/*
 * Builds a software controller configuration. The controller article is resolved from the selected
 * delivery type. An IPC device and a display panel are created only when their options are visible
 * and set, and the software controller device is created last.
 */
using Cyravex.SelectionTool.Product.PlantConfigurator.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.ValueObjects;
using System.Linq;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.DeviceBuilder
{
    internal class S71500SoftwareControllerDeviceCreator : DeviceCreator
    {
        public S71500SoftwareControllerDeviceCreator(ResultCalculatorBase resultCalculator, CompositionToProjectMapping compositionToProjectMapping, DeviceCollector deviceCollector)
            : base(resultCalculator, compositionToProjectMapping, deviceCollector) { }

        public override void CreateDevices(IResultWorker worker)
        {
            var deliveryTypeOption = StructureHelper.GetSoftwareControllerDeliveryTypeOption(Model);
            var mlfb = MlfbHelper.GetMlfb(Model, ServiceWrapper, deliveryTypeOption.Value);
            var project = GetProjectForControl();

            var ipcOption = StructureHelper.GetIpcOption(Model);
            if (ipcOption.Visible && ipcOption.HasValue)
            {
                var ipcDeviceType = ipcOption.Value;
                var ipcMlfb = GetIpcMlfbForCommunicationType(ipcDeviceType);
                // No IPC is created when no article number was resolved.
                if (!string.IsNullOrEmpty(ipcMlfb))
                {
                    CreateIpc(ipcDeviceType, ipcMlfb, project);
                }
            }

            var displayPanelOption = StructureHelper.GetIpcSystemDisplayPanelOption(Model);
            if (displayPanelOption.Visible && displayPanelOption.HasValue)
            {
                var displayPanelPartNumber = displayPanelOption.Value;
                // Takes the article's first device type id, which is null when the article has
                // none.
                string deviceTypeIdForDisplayPanel = ServiceWrapper.ProductService.GetDeviceTypeIdsForArticle(displayPanelPartNumber, Cyravex.Business.EditionsFilterMode.None).FirstOrDefault();
                var additionalParameters = Enumerable.Empty<string>();
                // The panel is created with an empty sequence of additional parameters.
                CreatePanel(deviceTypeIdForDisplayPanel, displayPanelPartNumber, additionalParameters, project);
            }

            CreateS71500SoftwareControllerDevice("S7_1500_Software_Controller", mlfb, project);
        }

        private string GetIpcMlfbForCommunicationType(string ipcDeviceType)
        {
            var commOption = StructureHelper.GetCommunicationOption(Model);
            // Without a communication option value the method throws, which aborts CreateDevices
            // before the controller device is created.
            if (commOption.HasValue)
            {
                var ipcMlfb = GetIpcForProfibusOrProfinet(ipcDeviceType, commOption.Value);
                if (string.IsNullOrEmpty(ipcMlfb))
                {
                    // Used when the communication type yields no article, for example any type
                    // other than Profibus or Profinet.
                    ipcMlfb = ServiceWrapper.ProductService.GetPropertyValueById(ipcDeviceType, "BasicMlfb").AsString();
                }
                return ipcMlfb;
            }
            throw new PlantConfiguratorException("communicationOption not found");
        }

        private string GetIpcForProfibusOrProfinet(string ipcDeviceType, string communicationType)
        {
            // Both Profibus and Profinet read the same DefaultMlfbForPcSystemProfinet property;
            // other types return null so the caller falls back to BasicMlfb.
            if (communicationType == "PlantConfigurator.System.Profibus" || communicationType == "PlantConfigurator.System.Profinet")
            {
                return ServiceWrapper.ProductService.GetPropertyValueById(ipcDeviceType, "DefaultMlfbForPcSystemProfinet").AsString();
            }
            return null;
        }
    }
}
