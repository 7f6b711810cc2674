/*
 * Tests the cable plug-in types and the line-module cable factory against hand-written fakes
 * instead of a real project. The cable tests build a Cable on an axis group whose container list
 * starts empty, and the writable side of the graph adds newly created fake containers to that same
 * list, so whatever the cable's commands write shows up in later reads. Plug-in commands take
 * their host services from the service locator, so each cable test first installs fakes and
 * DispatchProxy-based host services that hand out the writable graph and report that rules pass.
 * The class belongs to the ServiceLocator collection, so xUnit does not run it in parallel with
 * other classes in that collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Cyravex.Base.Prism.Tests;
using Cyravex.Plugin;
using Cyravex.Text;
using Desktop.Cable.Infrastructure.Factories;
using Desktop.Cable.PlugIn.Types;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Cable.DomainModel;
using Shared.Cable.DomainServices.Interfaces;
using Shared.Cable.DomainServices.Interfaces.Database;
using Shared.Cable.Infrastructure.Factories.Interfaces;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.Services.Tests;
using Xunit;

namespace Desktop.PlugInTypes.Tests;

/// <summary>
/// The cable plug-in types (106) and 105's line-module factory: an axis's cable connections as the cable store keeps
/// them, the 24 V sensor modules read from them, and the power cable data handed to line-module sizing.
/// </summary>
[Collection("ServiceLocator")]
public class CableSegmentationAndSensorModuleTests
{
    /// <summary>
    /// An axis id unknown to the project must reach sizing as no axis and yield zero cable length.
    /// </summary>
    [Fact]
    public void Line_module_sizing_gets_no_cable_length_from_an_axis_the_project_does_not_know()
    {
        // The sentinel is not null, so the Null assertion passes only if the factory was called
        // and its axis-id argument was null.
        string askedAxisId = "not asked";
        var selectedMotorInfoFactory = Fake<ISelectedMotorInfoFactory>.Of((name, args) =>
        {
            askedAxisId = (string)args[0];
            return null;
        });
        var project = Fake<IReadOnlyProject>.Of();
        var factory = new CableDataForLineModuleFactory(project, selectedMotorInfoFactory, Fake<IDBAdapterForCables>.Of());

        // The project fake is never set up to return anything, so removed-axis resolves to no
        // axis.
        var cableData = factory.GetCableDataProviderForLineModule(new[] { "removed-axis" });

        Assert.Null(askedAxisId);
        Assert.Equal(0d, cableData.GetEffectivePowerCableLength());
    }

    [Fact]
    public void Clearing_the_segmentation_of_an_encoder_connection_never_stored_leaves_it_not_stored()
    {
        var (cable, containers) = CableOfAxisWithoutConnections();

        // Passing null for a connection that has no container must not create one; the temperature
        // call that follows checks that a non-null value does create one.
        cable.SetDms1CableSegmentationType(null);
        cable.SetTemperatureCableSegmentationType(CableSegmentationType.BasicWithOneExtension);

        // After the null call, the Dms1 connection is still not stored and its segmentation reads
        // back as null.
        Assert.False(cable.IsDms1ConnectionSelectionStored());
        Assert.Null(cable.GetDms1CableSegmentationType());
        // A segmentation that is given still creates its connection and is read back.
        Assert.Equal(new[] { "TemperatureConnection" }, containers.Select(c => c.ContainerType).ToArray());
        Assert.True(cable.IsTemperatureConnectionSelectionStored());
        Assert.Equal(CableSegmentationType.BasicWithOneExtension, cable.GetTemperatureCableSegmentationType());
    }

    [Fact]
    public void The_sensor_module_of_a_motor_encoder_drawing_24V_is_listed_by_an_adapter_built_by_its_container()
    {
        var (cable, containers) = CableOfAxisWithoutConnections();
        // The container is added straight to the list the axis group returns, so it looks like a
        // connection already stored; its properties are strings, with the signal type written as
        // the enum's integer.
        containers.Add(Container("signal-1", "SignalConnection", new Dictionary<string, string>
        {
            ["SignalConnectionType"] = ((int)SignalConnectionType.SIG_SMC20).ToString(), ["UseSecondSmxSlot"] = "False",
        }, SensorModuleArticle("6SL3055-0AA00-5BA3")));
        var axis = Fake<IReadOnlyAxis>.Of((name, _) => name == "GetCable" ? cable : null);
        // Only axis-1 resolves, and the returned axis hands out the cable built above.
        var project = Fake<IReadOnlyProject>.Of((name, args) => name == "GetAxis" && (string)args[0] == "axis-1" ? axis : null);
        // As DependencyBuilder registers it: built from the project alone.
        var adapter = new Cable24ConsumerAdapter(project);

        var sensorModule = Assert.Single(adapter.GetSensorModules("axis-1"));

        Assert.Equal(("signal-1", "6SL3055-0AA00-5BA3", CableConnectionType.Signal),
            (sensorModule.Id, sensorModule.OrderNumber, sensorModule.CableConnectionType));
        // Only the suffix is checked; the name ends with the signal type SMC20 taken from the
        // container's stored connection type.
        Assert.EndsWith(" - SMC20", sensorModule.Name);
    }

    /// <summary>
    /// A cable store on an axis without connections; containers created by its commands join the axis, and the
    /// commands run in a host transaction whose rules pass.
    /// </summary>
    private static (Desktop.Cable.PlugIn.Types.Cable, List<IReadOnlyArticleContainer>) CableOfAxisWithoutConnections()
    {
        // One list is shared by the read-only axis group and its writer, so containers created
        // through commands are seen by later reads.
        var containers = new List<IReadOnlyArticleContainer>();
        // GetContainers returns a fresh array of the list at each call, so containers added later
        // appear on the next read.
        var axisGroup = Fake<IReadOnlyExtensibleGroup>.Of((name, _) => name switch
        {
            "get_Id" => "axis-1",
            "GetContainers" => containers.ToArray(),
            _ => null
        });
        // The writer handles only CreateContainer. Ids come from the list size at creation time,
        // so the first container created on an empty list is created-0.
        var writableAxis = Fake<IExtensibleGroup>.Of((name, args) =>
        {
            if (name != "CreateContainer")
            {
                return null;
            }

            var created = Container($"created-{containers.Count}", (string)args[0], new Dictionary<string, string>());
            containers.Add(created);
            return created;
        });
        // GetWriter on the axis group returns the writable axis; on a fake container it returns
        // the container itself, because the fakes already implement IArticleContainer. Any other
        // argument gives null.
        var writableGraph = Fake<IGraph>.Of((name, args) => name == "GetWriter" && ReferenceEquals(args[0], axisGroup) ? writableAxis
            : name == "GetWriter" && args[0] is IArticleContainer container ? container : null);
        // Services are installed before the Cable is built, because its commands take them from
        // the locator.
        InstallHost(writableGraph);

        return (new Desktop.Cable.PlugIn.Types.Cable(axisGroup, Fake<IReadOnlyGraph>.Of(), null, null), containers);
    }

    /// <summary>
    /// The properties dictionary is live: SetProperty and RemoveProperty change the same dictionary
    /// that GetProperty reads, so values the cable writes are read back. A missing key reads as
    /// null.
    /// </summary>
    private static IArticleContainer Container(string id, string type, Dictionary<string, string> properties, params IReadOnlyArticle[] articles)
    {
        return Fake<IArticleContainer>.Of((name, args) =>
        {
            switch (name)
            {
                case "get_Id": return id;
                case "get_ContainerType": return type;
                case "GetArticles": return articles;
                case "GetProperty": return properties.GetValueOrDefault((string)args[0]);
                case "SetProperty": properties[(string)args[0]] = (string)args[1]; return null;
                case "RemoveProperty": properties.Remove((string)args[0]); return null;
                default: return null;
            }
        });
    }

    private static IReadOnlyArticle SensorModuleArticle(string mlfb)
    {
        // Properties are kept as strings: the article kind as the enum's integer, the lengths and
        // flags as text.
        var properties = new Dictionary<string, string>
        {
            ["ArticleAtConnectionType"] = ((int)ArticleAtConnectionType.SensorModule).ToString(),
            ["CableLength_Val"] = "0", ["CableLength_Sig"] = "3", ["IsTrailable"] = "False", ["IsCableDrum"] = "False",
        };
        return Fake<IReadOnlyArticle>.Of((name, args) => name switch
        {
            "get_Mlfb" => mlfb,
            "GetProperty" => properties.GetValueOrDefault((string)args[0]),
            _ => null
        });
    }

    /// <summary>The host services that a plug-in command takes from the service locator.</summary>
    private static void InstallHost(IGraph writableGraph)
    {
        var services = new Dictionary<Type, object>
        {
            [typeof(Cyravex.Business.SelectionTool.Model.ISolutionGraph)] = Fake<Cyravex.Business.SelectionTool.Model.ISolutionGraph>.Of(),
            [typeof(ITextProvider<string>)] = Fake<ITextProvider<string>>.Of(),
        };
        // These four host interfaces are looked up by name through reflection in the plug-in
        // assembly. Each gets a proxy that shares the writable graph.
        foreach (var name in new[] { "IGraphAccessorFactory", "IGraphTransactionAccessor", "IGraphAccessorServices", "IPluginTextProvider" })
        {
            // GetType returns null when the name is not found; the null-forgiving operator only
            // silences the warning and does not check anything.
            var type = typeof(PluginCommand).Assembly.GetType("Cyravex.Plugin." + name)!;
            services[type] = HostServices.Create(type, writableGraph);
        }

        // The whole type-to-instance map is handed to the service locator, where plug-in commands
        // look up their host services.
        Locator.Install(services);
    }

    /// <summary>The host's internal plug-in services: the accessor factory hands out the given graph, rules pass.</summary>
    public class HostServices : DispatchProxy
    {
        /// <summary>
        /// Set after construction, because DispatchProxy builds the proxy with its parameterless
        /// constructor and takes no arguments.
        /// </summary>
        private IGraph _graph;

        public static object Create(Type type, IGraph graph)
        {
            // The returned object implements the requested interface and derives from
            // HostServices, which is what makes the cast on the next line valid.
            var proxy = Create(type, typeof(HostServices));
            ((HostServices)proxy)._graph = graph;
            return proxy;
        }

        /// <summary>
        /// Both accessor factories hand out the same graph, so reads and writes reach the same
        /// fakes; the rule check always reports success, and every other member returns null.
        /// </summary>
        protected override object Invoke(MethodInfo method, object[] args) => method.Name switch
        {
            "CreateWriteAccessor" or "CreateReadAccessor" => _graph,
            "TryFireAllRules" => true,
            _ => null
        };
    }
}
