/*
 * Runs the component change handler for one added converter against a faked project, graph and
 * axis data, and returns the properties it wrote onto the DC link group. The project maps a device
 * id to an axis id by prefixing "axis-of-", so converter-1 drives axis-of-converter-1. Whether the
 * handler writes at all depends on the DC link's assigned axes.
 */
using System.Collections.Generic;
using Cyravex.Plugin;
using Desktop.DCLink.Infrastructure.Factories;
using Desktop.DCLink.PlugIn.Types.GraphChangeHandlers;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Axis;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Shared.DCLink.Infrastructure.Factories.Interfaces;
using Shared.Plugin.GraphChanges;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.Services.Tests;
using Xunit;

namespace Desktop.DCLink.Tests;

/// <summary>
/// 149's UpdateAssignmentOnComponentChange on a converter change (100's axis, 140's converters dispatch it): the DC
/// link takes its assignment properties from the changed converter's axis only when the added converters drive every
/// axis that it holds.
/// </summary>
public class AssignmentOnComponentChangeTests
{
    private static Dictionary<string, string> HandleConverterChange(string[] assignedAxes, string addedConverter)
    {
        // Collects every SetProperty on the DC link group, keyed by property name, so an empty
        // result means the handler wrote nothing.
        var stored = new Dictionary<string, string>();
        var dcLinkGroup = Fake<IExtensibleGroup>.Of((name, args) =>
        {
            if (name == "SetProperty")
                stored[(string)args[0]] = (string)args[1];
            return null;
        });
        var graph = Fake<IGraph>.Of((name, args) => name == "GetExtensibleGroup" && (string)args[0] == "dc-link-1" ? dcLinkGroup : null);
        var dcLink = Fake<IDCLink>.Of((name, _) => name == "GetAssignedAxes" ? assignedAxes : null);
        var project = Fake<IProject>.Of((name, args) => name switch
        {
            "GetDCLinkById" when (string)args[0] == "dc-link-1" => dcLink,
            "GetAxisByDevice" => Fake<IAxis>.Of((member, _) => member == "get_Id" ? "axis-of-" + args[0] : null),
            _ => null
        });
        // Every call returns the same axis data, so the written values can be traced back: 600
        // becomes DCLinkVoltageFromConverter and CoupledSingleAxis becomes DCLinkType.
        var axisData = Fake<IAxisDataForDcLinkAssignmentFactory>.Of((name, _) => name == "Create"
            ? new AxisDataForDcLinkAssignment
            {
                SupplySystem = StandardSupplySystem.UNKNOWN, DcLinkVoltage = 600, MinSupplyVoltage = 380, CalculatedMinUndervoltage = null,
                ShortTermFluctoationEnabled = false, AxisDriveType = AxisDriveType.CoupledSingleAxis, ProductCertificates = default,
                AmbientConditions = null, LineModule = LineModule.Active
            }
            : null);
#pragma warning disable CS0618 // 190 registers the obsolete factory as IAxisPropertyContainerFactory.
        // The real property container factory is used with a faked converter factory, which is why
        // the obsolete warning is silenced around it.
        var handler = new UpdateAssignmentOnComponentChange(project, new AxisPropertyContainerFactory(Fake<IConverterForDcLinkFactory>.Of()), axisData);
#pragma warning restore CS0618

        handler.Handle(new DcLinkComponentChange(graph, "dc-link-1") { AddedConverters = [addedConverter] });
        return stored;
    }

    [Fact]
    public void TheConverterOfTheOnlyAxis_UpdatesTheDcLink_AConverterAmongOtherAxesLeavesItAsItIs()
    {
        // With one assigned axis, driven by the added converter, the DC link takes that axis's
        // voltage and drive type.
        var stored = HandleConverterChange(["axis-of-converter-1"], "converter-1");
        Assert.Equal("600", stored["DCLinkVoltageFromConverter"]);
        Assert.Equal(((int)AxisDriveType.CoupledSingleAxis).ToString(), stored["DCLinkType"]);

        // With axis-of-converter-2 also assigned, one added converter does not cover every axis,
        // so no property is written.
        Assert.Empty(HandleConverterChange(["axis-of-converter-1", "axis-of-converter-2"], "converter-1"));
    }
}
