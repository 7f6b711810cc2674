/*
 * Configures BaseCreateDc24VoltNetworkInterfaceAutoRule for Industrial_IoT_Gateways_Devices
 * devices, treating them as having no racks. All of the device's articles are checked, and the
 * three rack-kind answers are fixed whatever the graph holds.
 */
using System.Diagnostics.CodeAnalysis;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.ScalanceLpe9403.Auto;

namespace Cyravex.SelectionTool.Business.Rules.ScalanceLpe9403.Auto;

[SuppressMessage("ReSharper", "UnusedMember.Global")]
public class CreateScalanceLpe9403Dc24VoltNetworkInterfaceAutoRule : BaseCreateDc24VoltNetworkInterfaceAutoRule {
    protected override IEnumerable<Article> GetArticlesToCheck(ISolutionGraph deviceGraph, Device device) {
        return device.GetArticlesAll<Article>(deviceGraph);
    }

    protected override bool IsDeviceWithNormalRacks(ISolutionGraph solutionGraph, Device device) {
        return false;
    }

    protected override bool IsDeviceWithoutRacks(ISolutionGraph solutionGraph, Device device) {
        return true;
    }

    protected override bool IsDeviceWithSwitchRacks(ISolutionGraph solutionGraph, Device device) {
        return false;
    }

    public override bool When() {
        if (!base.When()) {
            return false;
        }

        // The result of IterateDevices is ignored. Once the base When passes, the rule marks
        // itself done here in When and returns true, which lets the ScalanceLpe9403
        // AllAutoRulesCompletedRule proceed.
        IterateDevices(d => d.DeviceTypeId == "Industrial_IoT_Gateways_Devices");
        MarkAsDone<CreateScalanceLpe9403Dc24VoltNetworkInterfaceAutoRule>();
        return true;
    }
}
