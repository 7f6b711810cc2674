// The host's project graph for tests: groups, devices, their articles, article containers and properties in memory (the host program, 016, holds the real one).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Cyravex.Plugin;

namespace Dalrilin.CPD.Designer.Tests;

/// <summary>
/// Answers calls on any graph interface (group, device, article, rack, slot, accessory, container)
/// by member name in Invoke. Members it does not handle fall through to an empty collection or a
/// default value.
/// </summary>
public class GraphNode : DispatchProxy
{
    /// <summary>
    /// Shared by all graphs and tests, so ids keep increasing and stay unique within one test run.
    /// </summary>
    private static int s_NextId;
    private readonly Dictionary<string, string> m_Properties = new();
    private readonly List<object> m_Groups = new();
    private readonly List<object> m_Devices = new();
    private readonly List<object> m_Articles = new();
    private readonly List<object> m_Slots = new();
    /// <summary>
    /// The proxy that callers hold. Invoke runs on the node, but children must get the
    /// interface-typed proxy as their parent, not the node.
    /// </summary>
    private object m_Self;
    /// <summary>
    /// Article plugged into this slot, or null; Plug sets it and Unplug clears it.
    /// </summary>
    private object m_Plugged;
    private int m_Position;
    private object m_Parent;
    private string m_Id;
    private string m_Name;
    private ExtensibleGroupType m_Type;
    private DeviceType m_DeviceType;
    private InMemoryGraph m_Graph;

    internal static T Create<T>(InMemoryGraph graph, object parent, string name) where T : class
    {
        // DispatchProxy.Create returns an instance that derives from GraphNode, so casting it
        // through object reaches the node's private state.
        var proxy = Create<T, GraphNode>();
        var node = (GraphNode)(object)proxy;
        node.m_Self = proxy;
        node.m_Graph = graph;
        node.m_Parent = parent;
        node.m_Name = name;
        // Pre-increment, so the first node ever created gets id-1.
        node.m_Id = "id-" + ++s_NextId;
        return proxy;
    }

    /// <summary>A rack of empty slots, positions 0 to slots - 1, as the host gives a station (the ET 200SP) its first rack.</summary>
    public static IDevice AddRack(IDevice device, int slots)
    {
        // The device must have been created by this graph; any other object fails this cast.
        var node = (GraphNode)(object)device;
        var rack = Create<IRack>(node.m_Graph, device, "Rack");
        node.m_Articles.Add(rack);
        // Each slot is named after its position in invariant culture, so slot 2 is named "2".
        for (var position = 0; position < slots; position++)
        {
            var slot = Create<ISlot>(node.m_Graph, rack, position.ToString(System.Globalization.CultureInfo.InvariantCulture));
            ((GraphNode)(object)slot).m_Position = position;
            ((GraphNode)(object)rack).m_Slots.Add(slot);
        }

        return device;
    }

    /// <summary>
    /// Walks depth first: direct groups and devices come first, then everything below each group.
    /// Articles, slots and plugged modules are not included, so the graph's lookups never find
    /// them.
    /// </summary>
    internal IEnumerable<object> AllBelow() => m_Groups.Concat(m_Devices)
        .Concat(m_Groups.SelectMany(g => ((GraphNode)g).AllBelow()));

    /// <summary>
    /// Dispatches on the CLR member name, so property getters arrive as get_X. A `when` guard sends
    /// the overloads that take arguments to the fallback below.
    /// </summary>
    protected override object Invoke(MethodInfo method, object[] args)
    {
        switch (method.Name)
        {
            case "get_Id": return m_Id;
            case "GetName": return m_Name;
            case "GetProperty": return m_Properties.TryGetValue((string)args[0], out var value) ? value : null;
            case "SetProperty": m_Properties[(string)args[0]] = (string)args[1]; return null;
            case "RemoveProperty": m_Properties.Remove((string)args[0]); return null;
            case "get_Type": return m_Type;
            case "get_DeviceType": return m_DeviceType;
            case "GetParent":
            // GetGroup and GetDevice called without arguments return the parent node.
            case "GetGroup" when args.Length == 0: return m_Parent;
            // Typed converts the list to the member's declared element type, so a caller expecting
            // IEnumerable<IReadOnlyGroup> gets a List of that type.
            case "GetGroups": return InMemoryGraph.Typed(method, m_Groups);
            case "GetDevices": return InMemoryGraph.Typed(method, m_Devices);
            case "GetArticles": return InMemoryGraph.Typed(method, m_Articles);
            // An article's article number is the name it was created with.
            case "get_Mlfb": return m_Name;
            case "GetDevice" when args.Length == 0: return m_Parent;
            case "GetOrderedGroups": return InMemoryGraph.Typed(method, m_Groups);
            case "GetSlots": return InMemoryGraph.Typed(method, m_Slots);
            case "get_Position": return m_Position;
            case "GetPluggedArticle": return m_Plugged;
            // A module plugged into a rack's slot belongs to the rack's device; its accessories are kept as its articles.
            case "Plug" when args[0] is string: return m_Plugged = Create<IArticle>(m_Graph, ((GraphNode)m_Parent).m_Parent, (string)args[0]);
            case "Unplug": m_Plugged = null; return null;
            case "GetAccessories": return InMemoryGraph.Typed(method, m_Articles);
            case "CreateAccessory":
            {
                var accessory = Create<IAccessory>(m_Graph, m_Self, (string)args[0]);
                m_Articles.Add(accessory);
                return accessory;
            }
            case "GetPropertyInfo": return m_Graph.PropertyInfos.GetValueOrDefault((string)args[0]);
            case "CreateGroup":
            {
                var group = Create<IExtensibleGroup>(m_Graph, m_Self, (string)args[0]);
                ((GraphNode)(object)group).m_Type = args.Length > 1 ? args[1] as ExtensibleGroupType : null;
                m_Groups.Add(group);
                return group;
            }
            case "CreateDevice":
            {
                var device = Create<IDevice>(m_Graph, m_Self, (string)args[1]);
                // The host gives a device its type by id (IGroup.CreateDevice(string, ...)), as the backend types it.
                ((GraphNode)(object)device).m_DeviceType = args[0] as DeviceType
                    ?? (DeviceType)Activator.CreateInstance(typeof(DeviceType), BindingFlags.NonPublic | BindingFlags.Instance, null, [args[0]], null);
                m_Devices.Add(device);
                return device;
            }
            case "CreateArticle":
            {
                var article = Create<IArticle>(m_Graph, m_Self, (string)args[0]);
                m_Articles.Add(article);
                return article;
            }
            // Containers are returned but kept in no list, so no later lookup finds them.
            case "CreateContainer": return Create<IArticleContainer>(m_Graph, m_Self, (string)args[0]);
            // Removes the items only from this node's direct groups and devices. Items held
            // elsewhere, or not present at all, are ignored.
            case "Remove":
                foreach (var item in ((IEnumerable)args[0]).Cast<object>())
                {
                    m_Groups.Remove(item);
                    m_Devices.Remove(item);
                }

                return null;
        }

        // An unhandled member that returns a collection gets an empty typed list. String is
        // excluded even though it is IEnumerable.
        if (typeof(IEnumerable).IsAssignableFrom(method.ReturnType) && method.ReturnType != typeof(string))
        {
            return InMemoryGraph.Typed(method, Array.Empty<object>());
        }

        // An unhandled member returning a value type gets that type's default, such as 0 or false;
        // reference types and void get null.
        return method.ReturnType.IsValueType && method.ReturnType != typeof(void) ? Activator.CreateInstance(method.ReturnType) : null;
    }
}

/// <summary>
/// Proxy for IGraph whose lookups walk the tree below Project. It also holds the PropertyInfos that
/// every node's GetPropertyInfo reads.
/// </summary>
public class InMemoryGraph : DispatchProxy
{
    public IExtensibleGroup Project { get; private set; }

    /// <summary>The devices' selection-tool properties (IReadOnlyDevice.GetPropertyInfo) by id, alike for all devices.</summary>
    public Dictionary<string, object> PropertyInfos { get; } = new();

    /// <summary>
    /// Returns the proxy, which goes to the code under test, and the store, through which the test
    /// reaches Project and PropertyInfos.
    /// </summary>
    public static (IGraph Graph, InMemoryGraph Store) Create()
    {
        var proxy = Create<IGraph, InMemoryGraph>();
        var store = (InMemoryGraph)(object)proxy;
        store.Project = GraphNode.Create<IExtensibleGroup>(store, null, "Project");
        return (proxy, store);
    }

    /// <summary>
    /// Builds by reflection a List&lt;T&gt; of the return type's first generic argument:
    /// IEnumerable&lt;IDevice&gt; gives List&lt;IDevice&gt;, and a non-generic type gives
    /// List&lt;object&gt;. Cast throws if an item does not implement T.
    /// </summary>
    internal static object Typed(MethodInfo method, IEnumerable<object> items)
    {
        var element = method.ReturnType.IsGenericType ? method.ReturnType.GetGenericArguments()[0] : typeof(object);
        var cast = typeof(Enumerable).GetMethod(nameof(Enumerable.Cast))!.MakeGenericMethod(element);
        var toList = typeof(Enumerable).GetMethod(nameof(Enumerable.ToList))!.MakeGenericMethod(element);
        return toList.Invoke(null, [cast.Invoke(null, [items])]);
    }

    private IEnumerable<object> All() => ((GraphNode)(object)Project).AllBelow();

    protected override object Invoke(MethodInfo method, object[] args)
    {
        switch (method.Name)
        {
            // Hands back its argument as the writer, so read access and write access go through
            // the same object.
            case "GetWriter": return args[0];
            case "GetProject": return Project;
            case "GetGroups": return Typed(method, All().Where(x => x is IReadOnlyGroup));
            case "GetDevices": return Typed(method, All().Where(x => x is IReadOnlyDevice));
            case "GetExtensibleGroups":
                // With no argument, or one that is not an ExtensibleGroupType, every extensible
                // group is returned. Otherwise only groups whose type is that very instance are
                // returned.
                return Typed(method, All().OfType<IReadOnlyExtensibleGroup>()
                    .Where(g => args.Length == 0 || args[0] is not ExtensibleGroupType type || ReferenceEquals(g.Type, type)));
            case "GetGroup":
            case "GetExtensibleGroup":
            case "GetDevice":
                // Returns the first node with the given id whose kind also fits the member's
                // return type, so GetDevice never returns a group with a matching id. It returns
                // null if none matches, and Project itself is never found.
                return All().FirstOrDefault(x => ((IReadOnlyAccessor)x).Id == (string)args[0] && method.ReturnType.IsInstanceOfType(x));
        }

        if (typeof(IEnumerable).IsAssignableFrom(method.ReturnType) && method.ReturnType != typeof(string))
        {
            return Typed(method, Array.Empty<object>());
        }

        return method.ReturnType.IsValueType && method.ReturnType != typeof(void) ? Activator.CreateInstance(method.ReturnType) : null;
    }
}
