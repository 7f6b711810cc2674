/*
 * Builds pin-assignment print data for a device. CanPrint accepts a Device when an article in its
 * plugged-in racks is marked with pin-assignment info. GetPrintData walks each rack returned by
 * GetArticlesUnplugged and keeps the slots that hold a module. In each such slot it pairs the
 * module's Mlfb with the first accessory that has pin-assignment rows, then passes these triples
 * through PinAssignmentHelper. It wraps the resulting tables in print objects with localized
 * article texts. All lookups go through the static ServiceHelper services and solution graph.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Cyravex.Base.Printing;
using Cyravex.Base.Prism.SelectionTool.Printing.Utility;
using Cyravex.Business.Configuration;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Graph;
using Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Core;
using Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Printing.ValueObjects;

namespace Cyravex.Talnedor.Product.ModularDeviceConfigurator2.Printing
{
    internal class PinAssignmentPrintProvider : ISingleContentPrintProvider
    {
        private readonly IConfiguration _configuration;

        public PinAssignmentPrintProvider(IConfiguration configuration)
        {
            _configuration = configuration;
        }

        public string DefaultReportNameTextId { get; }
        public string ProviderId => "PinAssignment";
        public int Sorting => 9;

        /// <summary>
        /// Used as a method group by the public overload. Any non-Device target gives false.
        /// </summary>
        private bool CanPrint(object printTarget)
        {
            var device = printTarget as Device;
            if (device == null)
                return false;

            return device.GetArticlesAllPluggedInRacks<Article>(ServiceHelper.SolutionGraph)
                .Select(article => article.Mlfb).Any(HasPinAssignmentData);
        }

        public bool CanPrint(IEnumerable<object> sources)
        {
            // An empty source sequence yields false.
            return sources.Any(CanPrint);
        }

        /// <summary>
        /// Produces (module Mlfb, accessory Mlfb, slot name) triples. For example, a slot "X1"
        /// holding module M with accessories A1 (no pin rows) and A2 (pin rows) yields (M, A2,
        /// "X1"). Slots without a module or without a qualifying accessory add nothing.
        /// </summary>
        private static IEnumerable<Tuple<string, string, string>> CreateMlfbAccessoryRelations(
            IEnumerable<Slot> slots)
        {
            var mlfb2Accessory = new List<Tuple<string, string, string>>();
            foreach (var slot in slots)
            {
                var allArticles = slot.GetArticlesAll(ServiceHelper.SolutionGraph).ToList();
                if (!allArticles.Any())
                    continue;

                // Only the first module in the slot's article order is paired; later modules are
                // ignored.
                var module = allArticles.FirstOrDefault(item => item is Module);
                if (null == module)
                    continue;

                var accessory = allArticles.OfType<Accessory>().FirstOrDefault(acc =>
                    ServiceHelper.ProductService.GetArticlePinAssignment(acc.Mlfb).Any());
                if (null == accessory)
                    continue;

                mlfb2Accessory.Add(Tuple.Create(module.Mlfb, accessory.Mlfb, slot.Name));
            }

            return mlfb2Accessory;
        }

        /// <summary>
        /// Tuple items are module Mlfb, accessory Mlfb, slot name and pin table. The Select is
        /// lazy, so article texts are fetched when enumerated, in the culture current at that
        /// moment.
        /// </summary>
        private static IEnumerable<PinAssignmentPrintObject>
            CreatePinAssignmentPrintObjectsForPinAssignmentData(
                IEnumerable<Tuple<string, string, string, DataTable>> pinAssignments)
        {
            return pinAssignments.Select(pinAssignment =>
                new PinAssignmentPrintObject(pinAssignment.Item1, pinAssignment.Item2, pinAssignment.Item4)
                {
                    ArticleText = ServiceHelper.ProductService.GetArticleText(pinAssignment.Item1,
                        ServiceHelper.LocaleText.CurrentCulture),
                    AccessoryText = ServiceHelper.ProductService.GetArticleText(pinAssignment.Item2,
                        ServiceHelper.LocaleText.CurrentCulture),
                    Slot = pinAssignment.Item3
                });
        }

        private PrintData CreatePrintData(IReadOnlyCollection<PinAssignmentObject> printObjects)
        {
            var templatePath = PrintingHelper.GetTemplatePath(_configuration, "PinAssignmentData");
            return new PrintData(printObjects, "PinAssignmentData", templatePath);
        }

        /// <summary>
        /// Adds one object per rack, even when a rack has no qualifying slots and its inner
        /// sequence is empty. Every object shares the same header text.
        /// </summary>
        private static List<PinAssignmentObject> CreatePrintObjectsForDevice(Device device)
        {
            var identifiableText = GetHeaderText(device);
            var racks = device.GetArticlesUnplugged<Rack>(ServiceHelper.SolutionGraph);
            var printObjects = new List<PinAssignmentObject>();

            foreach (var rack in racks)
            {
                var modulesPinAssignments = CreatePrintObjectsForModulesOnRack(rack);
                printObjects.Add(new PinAssignmentObject(modulesPinAssignments) {IdentifiableText = identifiableText});
            }

            return printObjects;
        }

        private static IEnumerable<PinAssignmentPrintObject> CreatePrintObjectsForModulesOnRack(Rack rack)
        {
            // Order matters: slots are filtered to those with a module, turned into triples,
            // expanded into pin tables, then turned into print objects.
            return CreatePinAssignmentPrintObjectsForPinAssignmentData(
                PinAssignmentHelper.CreatePinAssignmentsWithSlots(
                    CreateMlfbAccessoryRelations(
                        rack.GetSlots(ServiceHelper.SolutionGraph).Where(slot =>
                            slot.HasModule(ServiceHelper.SolutionGraph)))));
        }

        private static string GetHeaderText(Device device)
        {
            return ServiceHelper.LocaleText.GetText("PinAssignment") + ": " +
                   PrintingHelper.GetIdentifiableText(device, ServiceHelper.SolutionGraph);
        }

        public Task<PrintData> GetPrintData(object printTarget, ProviderConfiguration configuration)
        {
            // The cast throws for a non-Device target, and CanPrint only accepts Device targets.
            // The work runs synchronously and is returned as an already-completed task.
            var printObjects = CreatePrintObjectsForDevice((Device) printTarget);
            return Task.FromResult(CreatePrintData(printObjects));
        }

        private static bool HasPinAssignmentData(string pluggedMlfb)
        {
            // True when the article's AdditionalInfo values contain the string-unit value
            // "AdditionalInfo_PinAssignment".
            var additionalInfos = ServiceHelper.ProductService.GetArticlePropertyValues(pluggedMlfb, "AdditionalInfo");
            return additionalInfos.Contains(
                Shared.Units.ValueWithUnit.Create("AdditionalInfo_PinAssignment", Shared.Units.Unit.String));
        }

        public bool IsDefaultSelected(IEnumerable<object> sources)
        {
            // Returns true regardless of the sources.
            return true;
        }
    }
}
