/*
 * Works out how many slots a single-device load feeder takes up, using the accessories and main
 * module attached to its device in the solution graph. CalculateSlotCount gathers the device's
 * accessories once. It then scans each accessory's "Slot" property text for fixed markers on a
 * protector side and on a contactor side, and adds an optional extra leading slot. The contactor
 * side's base width comes from ContactorCount, which maps the prefix of the main module's Mlfb to
 * a count.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Talnedor.Product.DalrilinInfeedConfigurator.Model.LoadFeeders
{
    internal class StarterSolution : SingleDeviceLoadFeeder
    {
        #region Constructors

        public StarterSolution(Device starterSolutionDevice, ISolutionGraph solutionGraph,
            IProductService productService, ICompatibilityChecker compatibilityChecker) :
            base(starterSolutionDevice, solutionGraph, productService, compatibilityChecker)
        {
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// The result is the extra left slot (0 or 1) plus the wider of the two sides. For example,
        /// a 3RA24 main module with a 3RT2_3 accessory gives 3+1=4 on the contactor side, and a
        /// MotorStarterProtector-4 accessory gives 2 on the other side. Any left accessory adds 1,
        /// so the total is 5.
        /// </summary>
        protected override int CalculateSlotCount()
        {
            // The list is built once so that the four scans below reuse it rather than querying
            // the graph again.
            var accessories = LoadFeederDevice.GetArticlesAll<Accessory>(SolutionGraph).ToList();
            bool hasLeftMotorStarterProtectorAccessory = HasLeftMotorStarterProtectorAccessory(accessories);
            bool hasLeftContactorAccessory = HasLeftContactorAccessory(accessories);
            int slotsRequiredByAccessoriesMSPSideLeft = SlotsForMotorStarterProtector(accessories);
            int slotsRequiredByAccessoriesContactorSide = SlotsForContactors(accessories);

            // Having both left markers still adds only one slot.
            var slotFromLeftMotorStarterProtectorEnabled = Convert.ToInt32(hasLeftMotorStarterProtectorAccessory || hasLeftContactorAccessory);
            return slotFromLeftMotorStarterProtectorEnabled + Math.Max(slotsRequiredByAccessoriesMSPSideLeft, slotsRequiredByAccessoriesContactorSide);
        }

        private static bool HasLeftContactorAccessory(IEnumerable<Accessory> accessories)
        {
            // An accessory with no Slot property counts as not matching, and the test is a
            // case-sensitive substring match.
            return accessories.Any(a=> (a.GetProperty("Slot")?.ToString().Contains("3RT2_2") ?? false));
        }

        private static bool HasLeftMotorStarterProtectorAccessory(IEnumerable<Accessory> accessories)
        {
            return accessories.Any(a =>
                (a.GetProperty("Slot")?.ToString().Contains("MotorStarterProtector-3") ?? false));
        }

        private int SlotsForContactors(IEnumerable<Accessory> accessories)
        {
            bool hasRightContactorAccessory =
                accessories.Any(a => (a.GetProperty("Slot")?.ToString().Contains("3RT2_3") ?? false));
            return ContactorCount + Convert.ToInt32(hasRightContactorAccessory);
        }

        public override int ContactorCount
        {
            get
            {
                Module module = LoadFeederDevice.GetArticlesAll<Module>(SolutionGraph).FirstOrDefault(m => m.GetProperty("MainModule").IsTruthy());
                // With no main module there are zero contactors, so the protector side's minimum
                // of 1 sets the width.
                if (module == null)
                {
                    return 0;
                }

                if (module.Mlfb.StartsWith("3RA21")) return 1;
                if (module.Mlfb.StartsWith("3RA22")) return 2;
                if (module.Mlfb.StartsWith("3RA23")) return 2;
                if (module.Mlfb.StartsWith("3RA24")) return 3;
                // An Mlfb with any other prefix also yields zero contactors.
                return 0;
            }
        }

        private static int SlotsForMotorStarterProtector(IEnumerable<Accessory> accessories)
        {
            var leftmostSlotUsed = accessories.Any(a => (a.GetProperty("Slot")?.ToString().Contains("MotorStarterProtector-4") ?? false));
            // The protector side always needs at least one slot, and the MotorStarterProtector-4
            // marker adds a second.
            return 1 + Convert.ToInt32(leftmostSlotUsed);
        }

        #endregion Properties
    }
}
