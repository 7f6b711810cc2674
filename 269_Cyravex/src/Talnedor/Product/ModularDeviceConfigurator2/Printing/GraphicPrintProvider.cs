/*
 * Builds device graphics for printing. A Device qualifies when its racks hold at least one module
 * and either the device or one of its plugged articles lists the "ModularDeviceConfigurator"
 * module. GetPrintData labels the output, then turns each rack of the device that holds a module
 * into a print object of scaled images. Racks of device types in the Scalance list become one
 * whole-rack image, and all others get one image per slot. Each image is supplied by a delegate
 * that calls the presenter's ExportImage when invoked, and the objects are wrapped in PrintData
 * for the "DeviceGraphicsData" template.
 */
using Cyravex.Base.Printing;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.Printing.Utility;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Plugin;
using Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Core;
using Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Printing;
using Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Printing.ValueObjects;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Cyravex.Talnedor.Product.ModularDeviceConfigurator2.Printing
{
    internal class GraphicPrintProvider : ISingleContentPrintProvider
    {
        #region DefaultReportNameTextId
        public string DefaultReportNameTextId { get; }
        /// <summary>
        /// True when any article in the device's plugged racks has an Mlfb whose product modules
        /// include "ModularDeviceConfigurator".
        /// </summary>
        private static bool CanArticlePrint(Device device)
        {
            return device.GetArticlesAllPluggedInRacks<Article>(ServiceHelper.SolutionGraph)
                .Any(article => ServiceHelper.ProductApplicationService.GetModules(article.Mlfb)
                    .Contains("ModularDeviceConfigurator"));
        }

        private bool CanPrint(object printTarget)
        {
            if (!(printTarget is Device))
            {
                return false;
            }
            var device = (Device)printTarget;
            // This device-level lookup runs before the rack check below, but its result is ignored
            // when the racks hold no module.
            var canPrint = ServiceHelper.ProductApplicationService.GetModules(device, ServiceHelper.SolutionGraph)
                .Select(m => m.ModuleId).Contains("ModularDeviceConfigurator");
            if (!device.GetArticlesPluggedInRacks<Module>(ServiceHelper.SolutionGraph).Any())
            {
                return false;
            }
            return (canPrint || CanArticlePrint(device));
        }

        /// <summary>
        /// An empty sequence yields false, since Any finds nothing.
        /// </summary>
        public bool CanPrint(IEnumerable<object> sources)
        {
            return sources.Any(CanPrint);
        }

        public string ProviderId => "GraphicPrint";

        public int Sorting => 6;

        #endregion


        public IEnumerable<DeviceGraphicPrintObject> CreateDeviceGraphicsPrintObjects(Device device, string identifiableText)
        {
            // Racks come from GetArticlesUnplugged, while the checks in CanPrint use plugged
            // articles.
            var modularRacks = device.GetArticlesUnplugged<Rack>(ServiceHelper.SolutionGraph).ToList();
            var printObjects = new List<DeviceGraphicPrintObject>();
            foreach (var modularRack in modularRacks)
            {
                var printObject = GetPrintObject(device.DeviceTypeId, modularRack);
                // A null result means the rack holds no module, so the device may yield an empty
                // list.
                if (printObject == null)
                {
                    continue;
                }
                // Every print object of the device shares the same header text.
                printObject.IdentifiableText = identifiableText;
                printObjects.Add(printObject);
            }
            return printObjects;
        }

        private static DeviceGraphicPrintObject CreateRackPrintObject(Rack rack)
        {
            const int maxTextSizeInPx = 550;
            var graphicMetaInfos = new GraphicMetaInfos(ServiceHelper.SolutionGraph, ServiceHelper.ProductService, ImageTypes.Mdc);
            var graphics = new List<GraphicObject>();
            var graphicPresenter = GraphicPresenterFactory.GetGraphicPresenter(rack, graphicMetaInfos);
            var height = ProviderHelper.GetHeight(graphicPresenter);
            // The width comes from the presenter's AreaSize.Item1 and the height from
            // ProviderHelper, and the image is labelled with the rack name.
            graphics.Add(new GraphicObject(graphicPresenter.AreaSize.Item1, height, () => graphicPresenter.ExportImage() as byte[]) { Slot = rack.Name });
            return new DeviceGraphicPrintObject(ProviderHelper.GetScaledGraphics1D(graphics, maxTextSizeInPx));
        }

        private static DeviceGraphicPrintObject CreateSlotsPrintObject(List<Slot> slots)
        {
            const int maxTextSizeInPx = 550;
            var graphicMetaInfos = new GraphicMetaInfos(ServiceHelper.SolutionGraph, ServiceHelper.ProductService, ImageTypes.Mdc);
            var graphics = new List<GraphicObject>();
            foreach (var slot in slots)
            {
                // The loop stops at the first empty slot with no module at a higher position, so
                // trailing empty slots get no image, while gaps between modules are kept. For
                // example, with slots at positions 1 to 5 and modules in 1 and 3, slots 1, 2 and 3
                // are drawn and the loop breaks at 4.
                var modulesBehindArePresent = slots
                    .Where(item => item.SlotPositionInRack > slot.SlotPositionInRack)
                    .Any(item => item.HasModule(ServiceHelper.SolutionGraph));
                var moduleIsPresent = slot.HasModule(ServiceHelper.SolutionGraph);
                if (!modulesBehindArePresent && !moduleIsPresent)
                {
                    break;
                }
                var graphicPresenter = GraphicPresenterFactory.GetGraphicPresenter(slot, graphicMetaInfos);
                var height = ProviderHelper.GetHeight(graphicPresenter);
                // Each image is labelled with its slot's name, and the delegate defers export
                // until it is invoked.
                graphics.Add(new GraphicObject(graphicPresenter.AreaSize.Item1, height, () => graphicPresenter.ExportImage() as byte[]) { Slot = slot.Name });
            }
            return new DeviceGraphicPrintObject(ProviderHelper.GetScaledGraphics1D(graphics, maxTextSizeInPx));
        }

        public Task<PrintData> GetPrintData(object printTarget, ProviderConfiguration configuration)
        {
            // A target that is not a Device gets a completed task holding null, not an exception.
            var device = printTarget as Device;
            if (device == null)
            {
                return Task.FromResult<PrintData>(null);
            }
            // The header is the localized "DeviceGraphics" label, a colon, and the device's
            // identifying text.
            var identifiableText = $"{ServiceHelper.LocaleText.GetText("DeviceGraphics")}: " +
                                   $"{PrintingHelper.GetIdentifiableText(device, ServiceHelper.SolutionGraph)}";

            var deviceGraphicsPrintObjects = CreateDeviceGraphicsPrintObjects(device, identifiableText);
            var templatePath = PrintingHelper.GetTemplatePath(ServiceHelper.Configuration, "DeviceGraphicsData");
            return Task.FromResult(new PrintData(deviceGraphicsPrintObjects, "DeviceGraphicsData", templatePath));
        }

        private DeviceGraphicPrintObject GetPrintObject(string deviceType, Rack rack)
        {
            var slots = rack.GetSlots(ServiceHelper.SolutionGraph).ToList();
            // Returning null here makes CreateDeviceGraphicsPrintObjects skip racks without any
            // module.
            if (!slots.Any(slot => slot.HasModule(ServiceHelper.SolutionGraph)))
            {
                return null;
            }
            // Scalance device types are drawn as one rack image, and all other types slot by slot.
            if (DeviceTypes.IndustrialCommunication.GetAllScalance().Contains(deviceType))
            {
                return CreateRackPrintObject(rack);
            }
            return CreateSlotsPrintObject(slots);
        }

        public bool IsDefaultSelected(IEnumerable<object> sources)
        {
            // Always true, whatever the sources.
            return true;
        }

    }
}
