/*
 * Tests single behaviours of the selection tool model: suggestions for replacement numbers, moves
 * in the catalog tree, inserting slots into a rack, assignments to an option across wired modules,
 * composite list filtering, and state kept through cloning and serialization. Most tests build a
 * solution graph with SolutionFactory and the graph's Create methods, adding the solution before
 * the projects, devices and modules under it. The nested Answer proxy lets a test implement an
 * interface with one delegate, so product data stays local to the test instead of going through
 * the global service locator.
 */
using System.Globalization;
using System.Reflection;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Runtime.Serialization;
using Cyravex.Shared.Units;
using Xunit;
using Folder = Cyravex.Business.SelectionTool.Model.Catalog.FolderCatalogItem;

namespace Cyravex.SelectionTool.Tests;

public class SelectionToolModelTests
{
    /// <summary>Answers interface calls through a delegate, without the global service locator.</summary>
    public class Answer : DispatchProxy
    {
        /// <summary>
        /// Receives the method name and arguments of every call. Its return value becomes the
        /// call's result, so it has to return a value of the method's return type or throw.
        /// </summary>
        private Func<string, object[], object> _handle;

        public static T For<T>(Func<string, object[], object> handle)
        {
            // DispatchProxy.Create makes the proxy an instance of Answer, which is why the cast
            // through object to Answer can set the handler.
            var proxy = Create<T, Answer>();
            ((Answer)(object)proxy)._handle = handle;
            return proxy;
        }

        /// <summary>
        /// Property getters arrive under their accessor names, for example "get_Id" for
        /// ICatalogItem below.
        /// </summary>
        protected override object Invoke(MethodInfo method, object[] args) => _handle(method.Name, args);
    }

    [Fact]
    public void ReplacementSuggestionsForANumberSharingALongPrefix()
    {
        // One candidate differs from the input only at the end and the other only in the middle
        // group, and both are expected back.
        var suggestions = MlfbHelper.GetPossibleMlfbs("6ES7521-1BL00-0AB0-Z A02",
            new[] { "6ES7521-1BL00-0AB0-Z A03", "6ES7521-1BL10-0AB0-Z A02" });

        Assert.Equal(2, suggestions.Count());
    }

    [Fact]
    public void CatalogNodeMovesUnderItsSibling()
    {
        var root = new Folder("Root", "r");
        var a = new Folder("A", "a");
        var b = new Folder("B", "b");
        root.InsertBack(a);
        root.InsertBack(b);

        // Moving a under its sibling b must take it out of root, so root keeps only b and b gains
        // a as its only child.
        a.MakeChildOf(b);

        Assert.Same(b, a.Parent);
        Assert.Equal(new[] { b }, root.ChildrenUnfiltered);
        Assert.Equal(new[] { a }, b.ChildrenUnfiltered);
    }

    [Fact]
    public void SlotsAreAppendedAfterTheLastSlotButNotBeyond()
    {
        var graph = SolutionFactory.CreateGraph();
        graph.Add(SolutionFactory.CreateSolution("Plant"));
        var device = graph.CreateDevice(graph.CreateProject(graph.GetSolution(), "Line 1"), "PLC_1", "S7_1500");
        var rack = graph.CreateRack(device, "6ES7590-1AB60-0AA0");
        // A second rack with no slots tests inserting into an empty rack at position 0.
        var empty = graph.CreateRack(device, "6ES7590-1AB60-0AA0");
        graph.CreateSlot(rack, "1", 1);
        graph.CreateSlot(rack, "2", 2);

        // Positions 1 and 2 are already taken, so 3 directly follows the last slot. Position 5
        // would leave 4 empty and is expected to throw SolutionGraphException.
        rack.InsertSlot(SolutionFactory.CreateSlot("3"), 3, graph);
        empty.InsertSlot(SolutionFactory.CreateSlot("0"), 0, graph);

        Assert.Equal(new[] { 1, 2, 3 }, rack.GetSlots(graph).Select(s => s.SlotPositionInRack).OrderBy(p => p));
        Assert.Equal(0, Assert.Single(empty.GetSlots(graph)).SlotPositionInRack);
        Assert.Throws<SolutionGraphException>(() => rack.InsertSlot(SolutionFactory.CreateSlot("5"), 5, graph));
    }

    [Fact]
    public void DirectAssignmentToAnOptionIsKeptBesideAnIndirectOne()
    {
        var graph = SolutionFactory.CreateGraph();
        var solution = SolutionFactory.CreateSolution("Plant");
        graph.Add(solution);
        ConfigurationOptionHelper.CreateNewContainerIfNeeded(solution, graph);
        var option = SolutionFactory.CreateConfigurationOption("Option 1", string.Empty);
        ConfigurationOptionHelper.AddConfigurationOption(graph, option);
        var device = graph.CreateDevice(graph.CreateProject(solution, "Line 1"), "PLC_1", "S7_1500");
        var first = graph.CreateModule(device, "6ES7 521");
        var second = graph.CreateModule(device, "6ES7 522");
        // The two modules are wired together and then both assigned. After first is removed from
        // the option, second, which was assigned directly, must still be connected.
        ConnectionHelper.Add(graph, new Connection { ConnectionType = "Wiring" }, first, second);

        ConfigurationOptionHelper.AssignToConfigurationOption(graph, option, first);
        ConfigurationOptionHelper.AssignToConfigurationOption(graph, option, second);
        ConfigurationOptionHelper.RemoveFromConfigurationOption(graph, option, first);

        Assert.True(ConfigurationOptionHelper.IsConnected(graph, option, second));
    }

    /// <summary>
    /// A composite list option ("M12;4-pole" over two columns) without a target unit keeps the
    /// devices matching both parts.
    /// </summary>
    [Fact]
    public void CompositeListOptionWithoutTargetUnitKeepsMatchingDevices()
    {
        // DEV_A matches both parts, DEV_B differs in Poles and DEV_C in Connector, so exactly one
        // device is expected to be counted.
        var properties = new Dictionary<string, Dictionary<string, string>>
        {
            ["DEV_A"] = new() { ["Connector"] = "M12", ["Poles"] = "4-pole" },
            ["DEV_B"] = new() { ["Connector"] = "M12", ["Poles"] = "5-pole" },
            ["DEV_C"] = new() { ["Connector"] = "M8", ["Poles"] = "4-pole" },
        };
        // Answers only GetPropertiesFromIdentifiables, returning each requested key an id has as a
        // text value. Any other call throws, so the count must come out without any other product
        // query.
        var productService = Answer.For<IProductService>((name, args) => name == nameof(IProductService.GetPropertiesFromIdentifiables)
            ? ((IEnumerable<string>)args[0]).SelectMany(id => ((IEnumerable<string>)args[1]).Where(properties[id].ContainsKey)
                .Select(key => new IdentifiableKeyValuePair<string, string, ValueWithUnit>(id, key, ValueWithUnit.Create(properties[id][key])))).ToList()
            : throw new NotSupportedException(name));
        // Each catalog item answers only its Id getter.
        var devices = properties.Keys.Select(id => Answer.For<ICatalogItem>((name, _) => name == "get_Id" ? id : throw new NotSupportedException(name)));

        var decisionGraph = new DecisionGraph(null);
        var family = new DeviceFamily("IoSystems");
        decisionGraph.Add(family);
        var group = new SelectionGroup("Filters", "Filter");
        decisionGraph.Add(family, group);
        var category = new SelectionCategory("ConnectorCategory", "Single");
        decisionGraph.Add(group, category);
        // The value holds two parts joined by the separator set below, and the second part belongs
        // to the column named by CompositeValueAdditionalTableColumn. No TargetUnit is set.
        var option = new ListOption("ConnectorOption", "Connector", null) { Value = "M12;4-pole" };
        option["CompositeValueAdditionalTableColumn"] = "Poles";
        option["ValueSeperator"] = ";";
        decisionGraph.Add(category, option);

        var count = new DecisionGraphEvaluationService().GetPreviewCountForFilterOption(devices, option, decisionGraph, CultureInfo.InvariantCulture, productService);

        Assert.Equal(1, count);
    }

    /// <summary>
    /// State set on model objects survives a copy and a binary round trip (as when a solution is
    /// saved and loaded).
    /// </summary>
    [Fact]
    public void ModelStateSurvivesCloneAndSerialization()
    {
        // Only NetworkingPositionY is set. After the deep clone, NetworkingVisibility is still
        // expected to be true along with the position.
        var wlan = SerializationHelper.DeepClone<WirelessLan>(new WirelessLan { NetworkingPositionY = 12.5 });
        Assert.True(wlan.NetworkingVisibility);
        Assert.Equal(12.5, wlan.NetworkingPositionY);

        var listOption = SerializationHelper.DeepClone<ListOption>(new ListOption("Opt", "Current", "2", ListOption.PropertyValues.ValueConditions.Bigger));
        Assert.Equal(ListOption.PropertyValues.ValueConditions.Bigger, listOption.ValueCondition);

        var deviceType = SerializationHelper.DeepClone<DeviceType>(new DeviceType("S7_1500", new DeviceFamily("Controller")));
        Assert.Equal("Controller", deviceType.DeviceFamily?.Name);

        var unitOption = new ListOption("Opt", "Length", null) { TargetUnit = Unit.Meter };
        // TargetUnit is compared by reference: both Clone and DeepClone must return the very
        // instance Unit.Meter, not an equal copy.
        Assert.Same(Unit.Meter, ((SelectionOption)unitOption.Clone()).TargetUnit);
        Assert.Same(Unit.Meter, SerializationHelper.DeepClone<ListOption>(unitOption).TargetUnit);
    }
}
