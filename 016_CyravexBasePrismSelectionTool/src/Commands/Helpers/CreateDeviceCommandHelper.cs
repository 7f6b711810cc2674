/*
 * Creates a device in a project by choosing a creation command from the device type and an
 * optional article number, running it at once and returning the device it produced. The requested
 * type is first mapped through the product service's SpecificDeviceType property. Configurable IPC
 * types take precedence, then the literal OtherDevice type; otherwise the path depends on whether
 * an article number was given. Each private creator fills a command object, calls Execute with a
 * null parameter and then reads CreatedDevice from it.
 */
using System;
using Cyravex.Base.Prism.SelectionTool.Commands.Business;
using Cyravex.Business.SelectionTool.Model;
using static Cyravex.Business.SelectionTool.Model.DeviceTypes;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Shared.Units;

#nullable enable

namespace Cyravex.Base.Prism.SelectionTool.Commands.Helpers
{
    public static class CreateDeviceCommandHelper
    {
        public static Device ExecuteCreateDeviceCommand(IProductService productService, Project target, string deviceTypeId, string? optionalArticleMlfb, bool navigate = true)
        {
            // When the type has a specific type, the text id becomes the requested id: requesting
            // X whose SpecificDeviceType is Y creates a Y labelled by X.
            var (specificDeviceTypeId, optionalTextId) = GetSpecificDeviceTypeAndTextId(deviceTypeId, productService);
            // Without a specific type both tuple values are empty, so the requested id is used and
            // the text id stays an empty string rather than null.
            specificDeviceTypeId = string.IsNullOrEmpty(specificDeviceTypeId) ? deviceTypeId : specificDeviceTypeId;

            if (productService.IsConfigurableIpcDeviceType(specificDeviceTypeId))
            {
                return CreateIpc(target, specificDeviceTypeId, optionalArticleMlfb, navigate);
            }

            // This compares the requested id, not the mapped one, and runs only after the IPC
            // check has already had its chance to return.
            if (deviceTypeId == "OtherDevice")
            {
                return CreateOtherDevice(target, specificDeviceTypeId, optionalTextId, navigate);
            }

            return !string.IsNullOrEmpty(optionalArticleMlfb)
                ? CreateDeviceWithArticle(target, specificDeviceTypeId, optionalArticleMlfb, optionalTextId, navigate)
                : CreateDeviceWithoutArticle(target, specificDeviceTypeId, optionalTextId, navigate);
        }

        private static Device CreateDeviceWithArticle(Project target, string deviceTypeId, string articleMlfb, string? optionalTextId, bool navigate)
        {
            var createCommand = new CreateDeviceWithSingleArticleCommand
            {
                Target = target,
                DeviceType = deviceTypeId,
                ArticleMlfb = articleMlfb,
                OptionalTextId = optionalTextId,
                NavigateAfterCreation = navigate
            };

            createCommand.Execute(null);
            return createCommand.CreatedDevice;
        }

        private static Device CreateDeviceWithoutArticle(Project target, string deviceTypeId, string? optionalTextId, bool navigate)
        {
            var createCommand = new CreateDeviceCommand
            {
                DeviceType = deviceTypeId,
                Target = target,
                OptionalTextId = optionalTextId,
                NavigateAfterCreation = navigate
            };

            createCommand.Execute(null);
            return createCommand.CreatedDevice;
        }

        private static Device CreateIpc(Project target, string deviceTypeId, string? optionalArticleMlfb, bool navigate)
        {
            var createIpc = new CreateIpcCommand
            {
                DeviceType = deviceTypeId,
                Target = target,
                NavigateAfterCreation = navigate
            };

            // Mlfb is left at the command's own value when no article number is passed.
            if (!string.IsNullOrEmpty(optionalArticleMlfb))
            {
                createIpc.Mlfb = optionalArticleMlfb;
            }

            createIpc.Execute(null);
            return createIpc.CreatedDevice;
        }

        private static Device CreateOtherDevice(Project target, string deviceTypeId, string? optionalDeviceName, bool navigate)
        {
            // Other devices go through the article path with a fixed article identifier, and the
            // given name travels as the text id.
            return CreateDeviceWithArticle(target, deviceTypeId, "TST_0000028", optionalDeviceName, navigate);
        }

        private static Tuple<string, string> GetSpecificDeviceTypeAndTextId(string deviceTypeId, IProductService productService)
        {
            var specificDevice = productService.GetPropertyValueById(deviceTypeId, "SpecificDeviceType");
            return specificDevice.IsNull
                ? new Tuple<string, string>(string.Empty, string.Empty)
                : Tuple.Create(specificDevice.AsString(), deviceTypeId);
        }
    }
}
