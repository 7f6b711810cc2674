/*
 * Models a load feeder built from an extensible group of devices. It derives the number of slots
 * the feeder occupies from its motor starter protector, its contactors and the Slot property of
 * their accessories. The base class computes the slot count once and keeps it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;


namespace Cyravex.Talnedor.Product.DalrilinInfeedConfigurator.Model.LoadFeeders
{
    internal class IecLoadFeeder : LoadFeederBase
    {
        private readonly ExtensibleGroup _feeder;

        public IecLoadFeeder(ExtensibleGroup feeder, ISolutionGraph solutionGraph, IProductService productService, ICompatibilityChecker compatibilityChecker)
            : base(solutionGraph, productService, compatibilityChecker)
        {
            _feeder = feeder;
        }

        public override string Id => _feeder.Id;

        public override string DisplayName => _feeder.Name;

        protected override IBusinessObject BusinessObjectForAssignmentProperty => _feeder;

        /// <summary>
        /// Re-queried from the solution graph on each read, so ContactorCount and each slot helper
        /// walk the graph again.
        /// </summary>
        protected override IEnumerable<Device> DevicesOfFeeder => SolutionGraph.GetDevices(_feeder);

        public override int ContactorCount => DevicesOfFeeder.Count(d => d.DeviceTypeId.Equals("Contactor"));

        protected override int CalculateSlotCount()
        {
            // Only the first device of type MotorStarterProtector is used. With none, the empty
            // list makes the starter count as one slot without accessories.
            var starter = DevicesOfFeeder.FirstOrDefault(d => d.DeviceTypeId == "MotorStarterProtector")?.GetArticlesAll<Accessory>(SolutionGraph).ToList()
                          ?? new List<Accessory>();
            var contactorAccessories = DevicesOfFeeder.Where(d => d.DeviceTypeId == "Contactor")
                .SelectMany(con => con.GetArticlesAll<Accessory>(SolutionGraph)).ToList();

            var leftAccessoryPresent = HasLeftContactorAccessory(contactorAccessories) || HasLeftMotorStarterProtectorAccessory(starter);

            var msSlots = SlotsForMotorStarterProtector(starter);
            var ctSlots = SlotsForContactors(contactorAccessories);

            // A left accessory adds one slot, and the rest is whichever side is wider. Example:
            // one contactor with a 3RT2_3 accessory and a starter without accessories gives 0 +
            // max(1, 2) = 2.
            return Convert.ToInt32(leftAccessoryPresent) + Math.Max(msSlots, ctSlots);
        }

        private bool HasLeftContactorAccessory(IEnumerable<Accessory> accessories)
        {
            // Contactor accessories are ignored when a separate layout is required, consistent
            // with SlotsForContactors returning zero.
            return !RequiresSeparateLayout && accessories.Any(a => (a.GetProperty("Slot")?.ToString()?.Contains("3RT2_2")) ?? false);
        }

        private static bool HasLeftMotorStarterProtectorAccessory(IEnumerable<Accessory> accessories)
        {
            // Any starter accessory whose Slot text contains the digit 3 counts as left-mounted,
            // by a plain substring test.
            return accessories.Any(a => (a.GetProperty("Slot")?.ToString()?.Contains("3")) ?? false);
        }

        private int SlotsForContactors(IEnumerable<Accessory> accessories)
        {
            if (RequiresSeparateLayout)
            {
                // With a separate layout the contactors take no slots, so the starter alone sets
                // the width.
                return 0;
            }

            var rightAccessoryPresent = accessories.Any(a => (a.GetProperty("Slot")?.ToString()?.Contains("3RT2_3")) ?? false);

            return ContactorCount + Convert.ToInt32(rightAccessoryPresent);
        }

        private int SlotsForMotorStarterProtector(IEnumerable<Accessory> accessories)
        {
            var rightAccessoryPresent = accessories.Any(a => (a.GetProperty("Slot")?.ToString()?.Contains("4")) ?? false);

            // The starter is one slot, and an accessory whose Slot text contains 4 adds a second.
            return 1 + Convert.ToInt32(rightAccessoryPresent);
        }
    }
}
