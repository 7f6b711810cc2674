/*
 * Specialises the base auto rule for devices whose DeviceTypeId is Sinumerik828D. When runs the
 * base guard first, then passes a type filter to IterateDevices and marks this rule as done. Every
 * article of a device is checked, and the device is reported as having neither normal racks,
 * switch racks nor no racks.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.MotionControl.Rules
{
    public class CreateSinumerik828DDc24VoltNetworkInterfaceAutoRule : BaseCreateDc24VoltNetworkInterfaceAutoRule
    {
        protected override IEnumerable<Article> GetArticlesToCheck(ISolutionGraph deviceGraph, Device device)
        {
            // Takes the device's full article set from the graph, not a subset.
            return device.GetArticlesAll<Article>(deviceGraph);
        }

        /// <summary>
        /// The three rack predicates return false for every graph and device, whatever the device
        /// holds.
        /// </summary>
        protected override bool IsDeviceWithNormalRacks(ISolutionGraph solutionGraph, Device device)
        {
            return false;
        }

        protected override bool IsDeviceWithoutRacks(ISolutionGraph solutionGraph, Device device)
        {
            return false;
        }

        protected override bool IsDeviceWithSwitchRacks(ISolutionGraph solutionGraph, Device device)
        {
            return false;
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            // A false base result returns before this line, so neither the filtered iteration nor
            // MarkAsDone runs in that case.
            IterateDevices(device => device.DeviceTypeId == @"Sinumerik828D");
            MarkAsDone<CreateSinumerik828DDc24VoltNetworkInterfaceAutoRule>();

            return true;
        }
    }

}
