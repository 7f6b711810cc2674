/*
 * Queries the solution graph and the product catalog through the meta infos to find software
 * articles and the communication processors that software can go with.
 * GetCommunicationProcessorsIds tries the IPC device chosen on the main page first and falls back
 * to the rows of the existing-processors list in the user selection model. Most results are lazy
 * LINQ queries, so the catalog lookups run again each time a result is enumerated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.SoftwareForHardware.Models;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Product.SimaticNetSoftwareConfigurator.ValueObjects;

namespace Cyravex.Talnedor.Product.SimaticNetSoftwareConfigurator.Helper
{
    internal static class SimaticNetSoftwareConfiguratorHelper
    {
        public static IEnumerable<string> GetAvailableSoftware(SimaticNetSoftwareConfiguratorMetaInfos metaInfos)
        {
            var allMlfbsForSoftware = metaInfos.ProductService.GetArticlesForDeviceType("NetworkAccessories",false);
            // An article counts as software only if "Software" is among its group names; the
            // filter runs once per article on each enumeration.
            var availableSoftwares = allMlfbsForSoftware.Where(mlfb => metaInfos.ProductService.GetArticleGroupNames(mlfb).Contains("Software"));
            return availableSoftwares;
        }

        /// <summary>
        /// Each early empty return signals "no processor from the device", which makes
        /// GetCommunicationProcessorsIds use its list fallback.
        /// </summary>
        private static IEnumerable<string> GetCommunicationProcessorFromDevice(UserSelectionConfiguratorOptionalString existingCpIpcOption, SimaticNetSoftwareConfiguratorMetaInfos metaInfos)
        {
            if (!existingCpIpcOption.HasValue)
            {
                return Enumerable.Empty<string>();
            }

            // The option's value is treated as a device id in the solution graph; an unknown id
            // yields null.
            var communicationProcessorPc = metaInfos.SolutionGraph.GetIdentifiable<Device>(existingCpIpcOption.Value);

            if (communicationProcessorPc == null)
            {
                return Enumerable.Empty<string>();
            }

            if (communicationProcessorPc.DeviceTypeId != "CommunicationProcessorPc")
            {
                return Enumerable.Empty<string>();
            }

            // Only the first child article in the CommunicationProcessor group is taken, and any
            // further processors on the same device are ignored.
            var communicationProcessor = metaInfos.SolutionGraph.GetChildren<Article>(communicationProcessorPc).FirstOrDefault(article => metaInfos.ProductService.IsMemberOfArticleGroup(article.Mlfb, "CommunicationProcessor"));

            if (communicationProcessor != null)
            {
                IEnumerable<string> communicationProcessors = new List<string> { communicationProcessor.Id };
                return communicationProcessors;
            }

            return Enumerable.Empty<string>();
        }

        public static IEnumerable<string> GetCommunicationProcessors(Device ipcDevice, SimaticNetSoftwareConfiguratorMetaInfos metaInfos)
        {
            var accessories = metaInfos.SolutionGraph.GetAccessories(ipcDevice);


            // Unlike GetCommunicationProcessorFromDevice, this looks at the device's accessories
            // rather than its children and returns every matching accessory id.
            return accessories.Where(accessory => metaInfos.ProductService.IsMemberOfArticleGroup(accessory.Mlfb, "CommunicationProcessor")).Select(item => item.Id);
        }
        public static IEnumerable<string> GetCommunicationProcessorsIds(IGraph model, SimaticNetSoftwareConfiguratorMetaInfos metaInfos)
        {
            var existingCpIpcOption = SimaticNetSoftwareConfiguratorStructureHelper.GetExistingCpIpcOption(model);
            // Materialized so that the Any check and the return do not run the graph lookups
            // twice.
            var communicationProcessors = GetCommunicationProcessorFromDevice(existingCpIpcOption, metaInfos).ToList();

            if (communicationProcessors.Any())
            {
                return communicationProcessors;
            }

            var existingProcessorsListOption = SimaticNetSoftwareConfiguratorStructureHelper.GetExistingProcessorsListOption(model);

            var processorListElementPages = UserSelectionConfiguratorListHelper.GetOrderedChildren(model, existingProcessorsListOption).ToList();

            var existingMlfbOptions = processorListElementPages.Select(item => SimaticNetSoftwareConfiguratorStructureHelper.GetExistingProcessorMlfbOption(model, item));

            // Uses each row's available MLFB values, not a chosen value, flattened in row order:
            // rows offering {A, B} and {C} give A, B, C.
            var matchingCommunicationProcessers = existingMlfbOptions.SelectMany(item => item.AvailableValues).ToList();


            return matchingCommunicationProcessers;
        }

        /// <summary>
        ///     Gets all existing Communication Processors (Cp) from the model
        /// </summary>
        public static IEnumerable<string> GetExistingCps(SimaticNetSoftwareConfiguratorMetaInfos metaInfos)
        {
            var allExistingDevices = metaInfos.SolutionGraph.GetIdentifiables<Device>().ToList();
            return GetMatchingCommunicationProcessors(allExistingDevices, metaInfos);
        }

        private static IEnumerable<string> GetMatchingCommunicationProcessors(IEnumerable<Device> devices, SimaticNetSoftwareConfiguratorMetaInfos metaInfos)
        {
            // Returns device ids, not article ids, for devices that the shared helper reports as
            // needing runtime software.
            return devices.Where(d => SoftwareForHardwareHelper.CheckDeviceRequireRuntimeSoftware(d, metaInfos.SolutionGraph, metaInfos.ProductService)).Select(cp => cp.Id);
        }
    }
}
