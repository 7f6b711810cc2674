/*
 * Tests filter persistence, logical-connection navigation and article lookup against project
 * graphs built in memory from proxies. Each proxy answers interface calls by method name through a
 * lambda, so a test only handles the members the code under test uses. State lives in captured
 * local collections, such as a property dictionary or a connection list, and the proxies' handlers
 * read and change it. The checks then look at those collections or at what the services return.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Cyravex.Plugin;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.Persistence;
using Shared.Common.Infrastructure.Commons.Persistence.DataModels;
using Shared.Common.Infrastructure.Commons.ProjectNavigation;
using Shared.Common.PlugIn.Extensions;
using Shared.Common.PlugIn.Persistence;
using Xunit;

namespace Shared.DomainServices.Tests;

/// <summary>
/// Filter persistence, logical connections and article lookup of 221 and 226 over a small project
/// graph held in memory (the host program holds the real one).
/// </summary>
public class GraphPersistenceAndNavigationTests
{
    /// <summary>Graph node stand-in: answers each call through a handler, else with the return type's default.</summary>
    public class Node<T> : DispatchProxy where T : class
    {
        /// <summary>
        /// Receives the called member's name (property getters show up as "get_X") and the
        /// arguments. It is set once, right after the proxy is created.
        /// </summary>
        private Func<string, object[], object> _handler;

        /// <summary>
        /// DispatchProxy.Create cannot pass constructor arguments, so the handler is assigned by
        /// casting the new proxy back to its proxy class.
        /// </summary>
        public static T Of(Func<string, object[], object> handler)
        {
            T proxy = Create<T, Node<T>>();
            ((Node<T>)(object)proxy)._handler = handler;
            return proxy;
        }

        /// <summary>
        /// A null answer becomes the default of a value return type, such as false, 0 or
        /// Guid.Empty, so calls returning bool or Guid never unbox null. Void is excluded because
        /// Activator cannot create it.
        /// </summary>
        protected override object Invoke(MethodInfo method, object[] args)
            => _handler(method.Name, args)
               ?? (method.ReturnType.IsValueType && method.ReturnType != typeof(void) ? Activator.CreateInstance(method.ReturnType) : null);
    }

    /// <summary>
    /// Emulates a device's string property bag over the given dictionary. SetProperty returns the
    /// stored string and RemoveProperty returns whether a key was removed; any other member gives
    /// null.
    /// </summary>
    private static object Properties(Dictionary<string, string> properties, string name, object[] args) => name switch
    {
        "GetProperty" => properties.GetValueOrDefault((string)args[0]),
        "SetProperty" => properties[(string)args[0]] = (string)args[1],
        "RemoveProperty" => properties.Remove((string)args[0]),
        _ => null
    };

    [Fact]
    public void Clearing_a_text_filter_and_storing_again_leaves_no_old_text_behind()
    {
        var properties = new Dictionary<string, string>();
        var device = Node<IDevice>.Of((name, args) => name == "get_Id" ? "D" : Properties(properties, name, args));
        // The graph resolves only id "D", so FilterPersistence must look the device up by that id.
        var graph = Node<IGraph>.Of((name, args) => name == "GetDevice" && (string)args[0] == "D" ? device : null);
        var persistence = new FilterPersistence(new TstPropertyPersistence(graph));
        PersistedProductFilterSettings TextFilter(string text) => new([], [], [new PersistedPureTextFilterCriteria("ID_Text", text)]);

        persistence.StoreFilters(new SizerDevice("D"), TextFilter("1FK7"));
        Assert.Equal("1FK7", persistence.RestoreFilters(new SizerDevice("D")).PureTextFilter.Single().TextValue);

        // Storing an empty text must remove the earlier property, not just leave it in place, so
        // restoring finds no text filter at all.
        persistence.StoreFilters(new SizerDevice("D"), TextFilter(string.Empty));
        Assert.Empty(persistence.RestoreFilters(new SizerDevice("D")).PureTextFilter);
    }

    [Fact]
    public void Disconnecting_all_connections_of_one_type_keeps_the_connections_of_other_types()
    {
        var cpuType = Guid.NewGuid();
        var otherType = Guid.NewGuid();
        var connections = new List<ILogicalConnection>();
        // Declared as null before the proxy is built so the connection handlers below can capture
        // the variable and return the finished group as their source.
        IExtensibleGroup group = null;
        var parent = Node<IExtensibleGroup>.Of((name, _) => name == "get_Id" ? "P" : null);
        // With one argument, GetLogicalConnections filters the shared list by connection type id.
        // Without arguments it returns a copy of the whole list, so disconnecting while
        // enumerating the result cannot change it.
        group = Node<IExtensibleGroup>.Of((name, args) => name switch
        {
            "get_Id" => "G",
            "GetParent" => parent,
            "GetLogicalConnections" when args.Length == 1 => connections.Where(c => c.ConnectionTypeId == (Guid)args[0]).ToList(),
            "GetLogicalConnections" => connections.ToList(),
            _ => null
        });
        ILogicalConnection Connection(string targetId, Guid type)
        {
            var target = Node<IReadOnlyAccessor>.Of((name, _) => name == "get_Id" ? targetId : null);
            // Assigned null first so the Disconnect handler can refer to its own proxy and remove
            // exactly that connection from the shared list.
            ILogicalConnection connection = null;
            connection = Node<ILogicalConnection>.Of((name, _) => name switch
            {
                "get_Source" => group,
                "get_Target" => target,
                "get_ConnectionTypeId" => type,
                "Disconnect" => connections.Remove(connection),
                _ => null
            });
            return connection;
        }
        connections.Add(Connection("CPU", cpuType));
        connections.Add(Connection("Axis", otherType));
        var graph = Node<IGraph>.Of((name, args) => name is "GetExtensibleGroup" or "GetGroup" && (string)args[0] == "G" ? group : null);

        // The wrapper is limited to cpuType, so it sees only the "CPU" connection even though the
        // group has two.
        var cpuConnections = new SizerLogicalConnectionWrapper(graph.ToLogicalConnectionNavigation(), new SizerGroup("G"), cpuType);
        Assert.True(cpuConnections.HasConnections());
        cpuConnections.DisconnectAll(graph.ToObjectManager());

        Assert.False(cpuConnections.HasConnections());
        // After DisconnectAll, only the connection of the other type, with target "Axis", is
        // expected to remain.
        Assert.Equal(["Axis"], connections.Select(c => c.Target!.Id));
    }

    [Fact]
    public void The_articles_of_a_device_include_those_in_its_article_containers()
    {
        var article = Node<IReadOnlyArticle>.Of((name, _) => name == "get_Id" ? "A" : null);
        var container = Node<IReadOnlyArticleContainer>.Of((name, _) => name switch
        {
            "get_Id" => "C",
            "GetArticles" => new[] { article },
            _ => null
        });
        // The device has no articles of its own, so article "A" can only be found through
        // container "C".
        var device = Node<IReadOnlyDevice>.Of((name, _) => name switch
        {
            "get_Id" => "D",
            "GetArticles" => Array.Empty<IReadOnlyArticle>(),
            "GetContainers" => new[] { container },
            _ => null
        });
        var graph = Node<IReadOnlyGraph>.Of((name, args) => name switch
        {
            "GetDevice" when (string)args[0] == "D" => device,
            "GetArticleContainer" when (string)args[0] == "C" => container,
            _ => null
        });

        // The navigator is expected to collect articles from the device's containers, giving
        // ["A"].
        Assert.Equal(["A"], graph.ToNavigator().GetArticlesFromDevice("D"));
    }
}
