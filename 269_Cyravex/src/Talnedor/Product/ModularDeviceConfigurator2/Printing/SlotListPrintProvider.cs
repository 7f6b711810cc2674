/*
 * Builds the slot-list print section for modular devices. It produces one row per populated slot,
 * one per accessory on a plugged module, and one per empty slot with a populated slot further
 * right. CanPrint decides availability from plugged articles and the modules the product
 * application service maps to the device or those articles. GetPrintData assembles localized
 * headers and rows into a SlotListPrintObject paired with the SlotListData template. All work is
 * synchronous, so returned tasks are already complete.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Cyravex.Base.Prism.SelectionTool.Printing.Utility;
using Cyravex.Base.Printing;
using Cyravex.Base.Text;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections.Generic;
using Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Core;
using Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Printing.ValueObjects;

namespace Cyravex.Talnedor.Product.ModularDeviceConfigurator2.Printing
{
    internal class SlotListPrintProvider : ISingleContentPrintProvider
    {
        private readonly IEquipmentIdentifierService _equipmentIdentifierService;
        private readonly IProductService _productService;
        private readonly ISolutionGraph _solutionGraph;
        private readonly ITextAppComponent _textAppComponent;

        public SlotListPrintProvider(ITextAppComponent textAppComponent,
                                     ISolutionGraph solutionGraph,
                                     IProductService productService,
                                     IEquipmentIdentifierService equipmentIdentifierService)
        {
            _textAppComponent = textAppComponent;
            _solutionGraph = solutionGraph;
            _productService = productService;
            _equipmentIdentifierService = equipmentIdentifierService;
        }

        public string DefaultReportNameTextId { get; }
        public string ProviderId => "SlotList";

        public int Sorting => 8;

        /// <summary>
        /// Fallback check: true when any article plugged in any of the device's racks maps to
        /// ModularDeviceConfigurator by its Mlfb.
        /// </summary>
        private static bool CanArticlePrint(Device device)
        {
            return device.GetArticlesAllPluggedInRacks<Article>(ServiceHelper.SolutionGraph)
                         .Any(article => ServiceHelper.ProductApplicationService
                                                      .GetModules(article.Mlfb, false)
                                                      .Contains("ModularDeviceConfigurator"));
        }

        /// <summary>
        /// Requires a Device with at least one article plugged in a rack. An empty result returns
        /// false before any module lookup.
        /// </summary>
        private bool CanPrint(object printTarget)
        {
            if (!(printTarget is Device device))
            {
                return false;
            }

            if (!device.GetArticlesAllPluggedInRacks<Article>(_solutionGraph).Any())
            {
                return false;
            }

            return ServiceHelper.ProductApplicationService.GetModules(device, ServiceHelper.SolutionGraph)
                                .Select(module => module.ModuleId)
                                .Contains("ModularDeviceConfigurator") || CanArticlePrint(device);
        }

        /// <summary>
        /// An empty sequence gives false.
        /// </summary>
        public bool CanPrint(IEnumerable<object> sources)
        {
            return sources.Any(CanPrint);
        }

        private SlotListPrintObject CreateSlotListPrintObjects(Device device, string identifiableText)
        {
            List<Rack> racks = device.GetArticlesUnplugged<Rack>(ServiceHelper.SolutionGraph)
                                     .ToList();

            SlotListPrintObject slotListPrintObject = new()
            {
                RackHeader = _textAppComponent.GetText("MDC.CO.Rack"),
                SlotHeader = _textAppComponent.GetText("MDC.CO.Slot"),
                ArticleTextHeader = _textAppComponent.GetText("CA.AL.ArticleText"),
                ArticleNumberHeader = _textAppComponent.GetText("MDC.CO.Mlfb"),
                IdentifiableText = identifiableText,
                EquipmentTagHeader = _textAppComponent.GetText("EquipmentIdentifier")
            };

            // Holds the 1-based rack index, used only for fallback rack names.
            int counter = 1;
            foreach (Rack rack in racks)
            {
                List<Slot> slots = rack.GetSlots(ServiceHelper.SolutionGraph, false)
                                       .ToList();

                foreach (Slot slot in slots)
                {

                    // Example: slots 1 to 5 with modules only in 1 and 3. Slot 1 gives a module
                    // row, and slot 2 gives an empty row because slot 3 is populated. At slot 4
                    // both flags are true, so the loop stops and slot 5 is never visited. This
                    // trace assumes GetSlots lists slots by position.
                    bool hasNoModulesOnTheRight = !slots.Where(slotItem => slotItem.SlotPositionInRack > slot.SlotPositionInRack)
                                                        .Any(slotItem => slotItem.HasModule(_solutionGraph));

                    bool hasNoModuleInSlot = !slot.HasModule(_solutionGraph);

                    bool skipSlot = hasNoModulesOnTheRight && hasNoModuleInSlot;

                    if (skipSlot)
                    {
                        break;
                    }

                    IEnumerable<SlotObject> slotObjects = CreateSlotObjects(rack, slot, counter);
                    slotListPrintObject.SlotsData.AddRange(slotObjects);
                }

                // Advances once per rack, even when a rack adds no rows.
                counter++;
            }


            return slotListPrintObject;
        }


        /// <summary>
        /// Lazy iterator that runs when AddRange enumerates it. It yields the module row first,
        /// then one row per direct accessory child.
        /// </summary>
        private IEnumerable<SlotObject> CreateSlotObjects(Rack rack, Slot slot, int counter)
        {
            if (!slot.HasModule(_solutionGraph))
            {
                // An empty slot fills only the rack and slot names.
                yield return new SlotObject(string.Empty, string.Empty, rack.Name, slot.Name, string.Empty);
                yield break;
            }

            Module module = slot.PluggedModule(_solutionGraph);
            string description = _productService.GetArticleText(module.Mlfb, _textAppComponent.CurrentCulture, null);
            string rackName = rack.Name;
            if (string.IsNullOrEmpty(rackName))
            {
                // An unnamed second rack becomes the localized rack label followed by _2.
                rackName = _textAppComponent.GetText("MDC.CO.Rack") + "_" + counter;
            }

            yield return new SlotObject(module.Mlfb, description, rackName, slot.Name, _equipmentIdentifierService.GetCompleteTag(module));

            foreach (Accessory accessory in _solutionGraph.GetDirectChildren<Accessory>(module, false).ToList())
            {
                // Prefixed with the localized accessory label so the row reads apart from its
                // module.
                string text = _textAppComponent.GetText("SlotObject.Accessory") + ": " + _productService.GetArticleText(accessory.Mlfb, _textAppComponent.CurrentCulture, null);
                yield return new SlotObject(accessory.Mlfb, text, rackName, slot.Name, _equipmentIdentifierService.GetCompleteTag(accessory));
            }
        }

        public Task<PrintData> GetPrintData(object printTarget, ProviderConfiguration configuration)
        {
            if (!(printTarget is Device device))
            {
                return Task.FromResult((PrintData)null);
            }

            // The localized DevicePartsList label, a colon, then the device's identifiable text.
            string identifierText = $"{ServiceHelper.LocaleText.GetText("DevicePartsList")}: " + PrintingHelper.GetIdentifiableText(device, ServiceHelper.SolutionGraph);
            SlotListPrintObject printObject = CreateSlotListPrintObjects(device, identifierText);
            string templatePath = PrintingHelper.GetTemplatePath(ServiceHelper.Configuration, "SlotListData");

            // The same SlotListData key picks the template path and names the print data.
            return Task.FromResult(new PrintData(printObject, "SlotListData", templatePath));
        }

        public bool IsDefaultSelected(IEnumerable<object> sources)
        {
            // The section is preselected regardless of the sources.
            return true;
        }
    }
}
