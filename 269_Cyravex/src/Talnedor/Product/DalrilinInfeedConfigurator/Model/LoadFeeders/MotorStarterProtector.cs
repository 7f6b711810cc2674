/*
 * Models a single-device load feeder whose slot count grows with the accessories attached to its
 * device in the solution graph, and which reports no contactors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Graph;
using Cyravex.Talnedor.Product.DalrilinInfeedConfigurator.Model.LoadFeeders;

namespace Cyravex.Talnedor.Product.DalrilinInfeedConfigurator.Model.LoadFeeders
    {
    internal class MotorStarterProtector : SingleDeviceLoadFeeder
        {
        public MotorStarterProtector(Device motorStarterProtector,
            ISolutionGraph solutionGraph,
            IProductService productService,
            ICompatibilityChecker compatibilityChecker)
            : base(motorStarterProtector, solutionGraph, productService, compatibilityChecker)
            {
            }

        protected override int CalculateSlotCount()
            {
            List<Accessory> list = LoadFeederDevice.GetArticlesAll<Accessory>(SolutionGraph).ToList();
            // The Slot property is matched as a substring, so one accessory whose value contains
            // both "3" and "4" marks both slots; a missing property counts as unused.
            bool slot3Used = list.Any(a => a.GetProperty("Slot")?.ToString().Contains("3") ?? false);
            bool slot4Used = list.Any(a => a.GetProperty("Slot")?.ToString().Contains("4") ?? false);

            // The result runs from 1 to 3. For example, accessories only in slot 3 give 1 + 1 + 0
            // = 2.
            return 1 + Convert.ToInt32(slot3Used) + Convert.ToInt32(slot4Used);
            }

        public override int ContactorCount => 0;
        }
    }
