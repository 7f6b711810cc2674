/*
 * Adapts the base DC 24 V network-interface creation rule to the 808D Advanced. It checks every
 * article of the device in the graph and answers no to all three rack variants. When runs only if
 * the base condition holds, then registers the matching devices and marks the rule done.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.MotionControl.Rules
{
    internal class CreateSinumerik808DAdvancedDc24VoltNetworkInterfaceAutoRule
        : BaseCreateDc24VoltNetworkInterfaceAutoRule
    {
        protected override IEnumerable<Article> GetArticlesToCheck(
            ISolutionGraph deviceGraph,
            Device device)
        {
            // With no racks to narrow the set, every article of the device in the graph is a
            // candidate.
            return device.GetArticlesAll<Article>(deviceGraph);
        }

        protected override bool IsDeviceWithNormalRacks(
            ISolutionGraph solutionGraph,
            Device device)
        {
            // 808DA doesn't use racks.
            return false;
        }

        protected override bool IsDeviceWithoutRacks(
            ISolutionGraph solutionGraph,
            Device device)
        {
            // 808DA doesn't use racks.
            return false;
        }

        protected override bool IsDeviceWithSwitchRacks(
            ISolutionGraph solutionGraph,
            Device device)
        {
            // 808DA doesn't use racks.
            return false;
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            // Only devices with exactly this type id are iterated, and the rule is marked done
            // after they are registered.
            IterateDevices(d => d.DeviceTypeId == "Sinumerik808DAdvanced");
            MarkAsDone<CreateSinumerik808DAdvancedDc24VoltNetworkInterfaceAutoRule>();
            return true;
        }
    }
}
