/*
 * Checks that the cable adapter turns an axis's stored encoder connections into sensor module
 * entries. It covers both the full list and the subset counted for the control unit's 24 V supply.
 * Containers and articles are fakes whose properties come from string dictionaries. The axis group
 * is wrapped in a Cable, and the project fake hands that cable out only for axis-1 before the
 * factory and adapter read it.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Plugin;
using Desktop.Cable.Infrastructure.Factories;
using Desktop.Cable.PlugIn.Types;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Cable.DomainModel;
using Shared.CE.Infrastructure.Interfaces;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.Services.Tests;
using Xunit;

namespace Desktop.PlugInTypes.Tests;

/// <summary>
/// The cable plug-in types (106): the cable adapter reads an axis's stored connections and hands its 24 V consumers to
/// the shared side through 105's factory, as DependencyBuilder joins them.
/// </summary>
public class CableAdapterTests
{
    /// <summary>
    /// Enum values are stored as their integer text, the form in which GetProperty returns them;
    /// keys missing from the dictionary come back null.
    /// </summary>
    private static IReadOnlyArticle Article(string mlfb, ArticleAtConnectionType type)
    {
        var properties = new Dictionary<string, string>
        {
            ["ArticleAtConnectionType"] = ((int)type).ToString(),
            ["CableLength_Val"] = "5", ["CableLength_Sig"] = "3", ["IsTrailable"] = "False", ["IsCableDrum"] = "False",
        };
        return Fake<IReadOnlyArticle>.Of((name, args) => name switch
        {
            "get_Mlfb" => mlfb,
            "GetProperty" => properties.GetValueOrDefault((string)args[0]),
            _ => null
        });
    }

    /// <summary>
    /// A connection container whose signal type and second-slot flag are read as properties; its
    /// articles are returned in the order given.
    /// </summary>
    private static IReadOnlyArticleContainer Connection(string id, string type, SignalConnectionType signalType, params IReadOnlyArticle[] articles)
    {
        var properties = new Dictionary<string, string> { ["SignalConnectionType"] = ((int)signalType).ToString(), ["UseSecondSmxSlot"] = "False" };
        return Fake<IReadOnlyArticleContainer>.Of((name, args) => name switch
        {
            "get_Id" => id,
            "get_ContainerType" => type,
            "GetArticles" => articles,
            "GetProperty" => properties.GetValueOrDefault((string)args[0]),
            _ => null
        });
    }

    [Fact]
    public void TheSensorModulesOfAnAxisReachTheControlUnitSideWithTheirContainerIdNameAndOrderNumber()
    {
        // A DMS1 and a DMS2 connection, each with its sensor module article beside the cable.
        var containers = new[]
        {
            Connection("dms1-1", "FirstMachineEncoderConnection", SignalConnectionType.SIG_SMC20,
                Article("6FX5002-2CA31-1AF0", ArticleAtConnectionType.BasicCable), Article("6SL3055-0AA00-5BA3", ArticleAtConnectionType.SensorModule)),
            Connection("dms2-1", "SecondMachineEncoderConnection", SignalConnectionType.SIG_SME25,
                Article("6SL3055-0AA00-5HA3", ArticleAtConnectionType.SensorModule)),
        };
        var axisGroup = Fake<IReadOnlyExtensibleGroup>.Of((name, _) => name switch
        {
            "get_Id" => "axis-1",
            "GetContainers" => containers,
            _ => null
        });
        // The cable reads the group's containers; its graph is an empty fake and its last two
        // arguments are null.
        var cable = new Desktop.Cable.PlugIn.Types.Cable(axisGroup, Fake<IReadOnlyGraph>.Of(), null, null);
        var axis = Fake<IReadOnlyAxis>.Of((name, _) => name == "GetCable" ? cable : null);
        // Any axis id other than axis-1 yields a null axis, which is what makes the unknown-axis
        // lookup at the end come back empty.
        var project = Fake<IReadOnlyProject>.Of((name, args) => name == "GetAxis" && (string)args[0] == "axis-1" ? axis : null);
        var adapter = new Cable24ConsumerAdapter(project);
        var factory = new CableAuxCurrentProviderFactory(project, null, adapter);

        var sensorModules = factory.GetSensorModules("axis-1");
        var forControlUnit = factory.GetSensorModuleCabinetsForCe("axis-1").ToArray();

        // Names combine the connection's encoder slot with its signal type:
        // FirstMachineEncoderConnection with SIG_SMC20 gives "DMS1 - SMC20". The cable article on
        // DMS1 adds no entry, so each connection yields only its sensor module.
        Assert.Equal(new[] { ("DMS1 - SMC20", "6SL3055-0AA00-5BA3", false), ("DMS2 - SME25", "6SL3055-0AA00-5HA3", false) },
            sensorModules.Select(s => (s.Item1.Name, s.Item1.OrderNumber, s.isExternal)).ToArray());
        // Only the SMC module feeds the control unit's 24 V budget, under the id of its connection; the SME on DMS2 does not.
        Assert.Equal(new[] { new Cable24VSmxForCe("dms1-1", "DMS1 - SMC20", "6SL3055-0AA00-5BA3", "axis-1") }, forControlUnit);
        Assert.Empty(factory.GetSensorModules("unknown-axis"));
    }
}
