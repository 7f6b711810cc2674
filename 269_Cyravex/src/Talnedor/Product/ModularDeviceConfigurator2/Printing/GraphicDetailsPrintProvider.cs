/*
 * Turns a device into print data made of one graphic page object per rack, each holding a rendered
 * image of every slot that carries a module. CanPrint accepts a source only if it is a Device
 * whose plugged-in rack query returns entries and either the device itself or an article in its
 * racks offers the "ModularDeviceConfigurator" module. GetPrintData walks the device's racks,
 * skips racks with no plugged modules, builds slot graphics with module and base plate text,
 * scales them together and tags every rack object with the same heading. All work runs
 * synchronously and is returned as an already completed task.
 */
using Cyravex.Base.Printing;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.Printing.Utility;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Core;
using Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Printing;
using Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Printing.ValueObjects;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Cyravex.Talnedor.Product.ModularDeviceConfigurator2.Printing
{
    internal class GraphicDetailsPrintProvider : ISingleContentPrintProvider
    {
        public string DefaultReportNameTextId { get; }

        public string ProviderId => "GraphicDetails";

        public int Sorting => 7;

        private static bool CanArticlePrint(Device device)
        {
            // Any stops at the first article whose module list contains the configurator module,
            // so later articles are not queried.
            return device.GetArticlesAllPluggedInRacks<Article>(ServiceHelper.SolutionGraph).Any(article =>
            {
                var avaiableModules = ServiceHelper.ProductApplicationService.GetModules(article.Mlfb, false);
                return avaiableModules.Contains("ModularDeviceConfigurator");
            });
        }

        private bool CanPrint(object printTarget)
        {
            // Non-device targets are rejected before the cast below, so the cast cannot throw.
            if (!(printTarget is Device))
                return false;

            var device = (Device) printTarget;

            var racks = device.GetArticlesPluggedInRacks<Module>(ServiceHelper.SolutionGraph);
            if (!racks.Any())
                return false;

            // Because of the short-circuit, the per-article check in CanArticlePrint runs only
            // when the device-level module list lacks the configurator module.
            return ServiceHelper.ProductApplicationService.GetModules(device, ServiceHelper.SolutionGraph)
                .Select(m => m.ModuleId).Contains("ModularDeviceConfigurator") || CanArticlePrint(device);
        }

        public bool CanPrint(IEnumerable<object> sources)
        {
            // One printable source is enough; an empty sequence gives false.
            return sources.Any(CanPrint);
        }

        private static DeviceGraphicPrintObject CreateDevicePrintObject(List<Slot> slots)
        {
            var graphicMetaInfos =
                new GraphicMetaInfos(ServiceHelper.SolutionGraph, ServiceHelper.ProductService, ImageTypes.Export);

            var graphicsList = new List<GraphicObject>();

            // Only slots with a module are rendered, which ensures that GetModuleProperties always
            // finds a plugged module to read.
            foreach (var slot in slots.Where(slot => slot.HasModule(ServiceHelper.SolutionGraph)))
            {
                var properties = GetModuleProperties(slot);
                var graphicPresenter = GraphicPresenterFactory.GetGraphicPresenter(slot, graphicMetaInfos, false, null);
                var height = ProviderHelper.GetHeight(graphicPresenter);
                // The image bytes are produced only when the delegate is invoked, as a PNG export
                // at 96 DPI; width comes from the presenter's area size and height from
                // ProviderHelper.
                var graphicObject = new GraphicObject(graphicPresenter.AreaSize.Item1, height, () =>
                        graphicPresenter.ExportImage(
                            Cyravex.Windows.ImageEncoders.Png,
                            Cyravex.Windows.ImageExportFormats.Default,
                            96d
                        ) as byte[])
                    { Properties = properties, Slot = slot.Name };

                graphicsList.Add(graphicObject);
            }

            // Scaling is applied to the whole list at once, after every slot graphic has been
            // collected.
            return new DeviceGraphicPrintObject(ProviderHelper.GetScaledGraphics2D(graphicsList, 250, 500));
        }

        private static IEnumerable<DeviceGraphicPrintObject> CreatePrintData(Device device, string identifiableText)
        {
            var racks = device.GetArticlesUnplugged<Rack>(ServiceHelper.SolutionGraph).ToList();
            var raiksData = new List<DeviceGraphicPrintObject>();

            foreach (var rack in racks)
            {
                var slots = rack.GetSlots(ServiceHelper.SolutionGraph, false).ToList();
                // Racks without any plugged module produce no print object, so a device with only
                // empty racks yields an empty sequence.
                if (!slots.Any(slot => slot.HasModule(ServiceHelper.SolutionGraph)))
                    continue;
                var data = CreateDevicePrintObject(slots);
                // Every rack object carries the same heading built in GetPrintData.
                data.IdentifiableText = identifiableText;
                raiksData.Add(data);
            }

            return raiksData;
        }

        private static IEnumerable<PropertiesObject> GetModuleProperties(Slot slot)
        {
            var module = slot.PluggedModule(ServiceHelper.SolutionGraph);
            var moduleText =
                ServiceHelper.ProductService.GetArticleText(module.Mlfb, ServiceHelper.CultureService.CurrentCulture, null);
            var moduleMlfb = module.Mlfb;
            var moduleProperty = new PropertiesObject(moduleText, moduleMlfb);
            // If several accessories belong to either group, the first one in accessory order is
            // chosen.
            var plateAccessory = module.GetAccessories(ServiceHelper.SolutionGraph).FirstOrDefault(accessory =>
                ServiceHelper.ProductService.IsMemberOfArticleGroup(accessory.Mlfb, "BaseUnit")
                || ServiceHelper.ProductService.IsMemberOfArticleGroup(accessory.Mlfb, "Terminalmodule"));
            // The result therefore has one entry for the module alone, or two when a base unit or
            // terminal module is attached.
            if (plateAccessory == null)
                return new[] { moduleProperty };
            var basePlateProperty =
                new PropertiesObject(
                    ServiceHelper.ProductService.GetArticleText(plateAccessory.Mlfb, ServiceHelper.CultureService.CurrentCulture, null),
                    plateAccessory.Mlfb);
            return new[] { moduleProperty, basePlateProperty };
        }

        public Task<PrintData> GetPrintData(object printTarget, ProviderConfiguration configuration)
        {
            var device = printTarget as Device;
            // A non-device target yields a completed task holding null instead of throwing.
            if (device == null)
                return Task.FromResult<PrintData>(null);

            // The heading is the localized "DeviceGraphicsDetails" text, then ": ", then the
            // device's identifiable text, for example "Details: Device 1".
            var identifiableText = ServiceHelper.LocaleText.GetText("DeviceGraphicsDetails") + ": " +
                                   PrintingHelper.GetIdentifiableText(device, ServiceHelper.SolutionGraph);

            var rackData = CreatePrintData(device, identifiableText);
            var template = PrintingHelper.GetTemplatePath(ServiceHelper.Configuration, "DetailedDeviceGraphicsData");

            // The same "DetailedDeviceGraphicsData" id both selects the template path and names
            // the print data.
            return Task.FromResult(new PrintData(rackData, "DetailedDeviceGraphicsData", template));
        }

        public bool IsDefaultSelected(IEnumerable<object> sources)
        {
            // The provider is preselected for any set of sources, including an empty one.
            return true;
        }
    }
}
