/*
 * Drives the multi-axis change-set observer and the single graph-triggered rule of
 * MultiAxisRulesProvider against fake groups and devices. Create and ChangeSet build the change
 * sets by reflection: Create picks a constructor by argument count, and ChangeSet fills the widest
 * non-public GraphChangeSet constructor with the given group changes and empty defaults. Each fake
 * answers only the members the test names, by accessor or method name. The tests then check what
 * the observer returns or what the rule writes to the status service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Cyravex.Plugin;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.Multiaxis.Plugin.Types.MultiAxisGroup;
using Desktop.Multiaxis.Plugin.Types.Observer;
using Desktop.Multiaxis.Rules;
using Shared.Base.GuidPool;
using Shared.Services.Tests;
using Xunit;

namespace Desktop.Multiaxis.CE.Tests;

/// <summary>
/// The multi-axis plug-in types (186) and rules (187) as 190's DependencyBuilder registers them: the change-set
/// observer (IMultiAxisChangeSetObserver) and the rules of MultiAxisRulesProvider. The host creates the change sets
/// (their constructors are internal to 049); the tests play the host through reflection.
/// </summary>
public class MultiaxisTests
{
    /// <summary>
    /// Invokes the one instance constructor, public or not, whose parameter count equals the number
    /// of arguments. Single throws if no constructor or several constructors have that count, so
    /// overloads of equal arity can't be told apart here.
    /// </summary>
    private static T Create<T>(params object[] args)
        => (T)typeof(T).GetConstructors(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
            .Single(c => c.GetParameters().Length == args.Length).Invoke(args);

    private static GraphChangeSet ChangeSet(IEnumerable<GroupChange> groupChanges)
    {
        // Takes the non-public constructor with the most parameters; only the group changes passed
        // in are real, and the rest are filled below.
        var ctor = typeof(GraphChangeSet).GetConstructors(BindingFlags.Instance | BindingFlags.NonPublic)
            .OrderByDescending(c => c.GetParameters().Length).First();
        // Value-type parameters get their default. Every other parameter gets an empty array of
        // its first generic type argument, so apart from the group changes the change set holds
        // only empty collections and defaults.
        var args = ctor.GetParameters().Select(p =>
            p.ParameterType == typeof(IEnumerable<GroupChange>) ? groupChanges
            : p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType)
            : Array.CreateInstance(p.ParameterType.GetGenericArguments()[0], 0)).ToArray();
        return (GraphChangeSet)ctor.Invoke(args);
    }

    [Fact]
    public void Observer_ReportsTheRenameOfAMultiAxisGroup_Only()
    {
        // A group fake answers Id and the GroupTypeId property, the latter as the type id's
        // string; every other member returns null.
        IReadOnlyGroup Group(string id, Guid typeId) => Fake<IReadOnlyGroup>.Of((name, args) => name switch
        {
            "get_Id" => id,
            "GetProperty" when (string)args[0] == "GroupTypeId" => typeId.ToString(),
            _ => null,
        });
        var multiAxis = Group("ma1", Guids4Plugin.MultiAxisGroupTypeId);
        var dcLink = Group("dc1", Guids4Plugin.DcLinkGroupTypeId);
        var changes = ChangeSet(new[]
        {
            Create<GroupChange>(multiAxis, "Name"),
            Create<GroupChange>(multiAxis, "MultiAxisGroupKind"),
            Create<GroupChange>(dcLink, "Name"),
        });

        // Of the three changes, only the rename of the multi-axis group may produce a
        // notification. The kind change of the same group and the rename of the DC-link group must
        // yield none.
        var notifications = new MultiAxisChangeSetObserver().CheckGraphChanges(changes);

        var renamed = Assert.Single(notifications);
        Assert.Equal("ma1", renamed.ObjectId);
        Assert.Equal(new[] { 25001 }, renamed.GetNotificationIds());
    }

    [Fact]
    public void CuaInfoRule_WarnsAboutAConverterWithCuaAdapter_InAMultiAxisGroup()
    {
        // Only HasConfiguredCuaAdapter reads as "True". The converter reaches the rule through the
        // multi-axis group's child group, never through the graph, which is an empty fake.
        var cuaContainer = Fake<IReadOnlyArticleContainer>.Of((name, args) =>
            name == "GetProperty" && (string)args[0] == "HasConfiguredCuaAdapter" ? true.ToString() : null);
        var converterType = Create<DeviceType>(Guids4Plugin.FrequencyConverterDeviceTypeId.ToString());
        var converter = Fake<IReadOnlyDevice>.Of((name, _) => name switch
        {
            "get_Id" => "fc1",
            "get_DeviceType" => converterType,
            "GetContainers" => new[] { cuaContainer },
            _ => null,
        });
        var axis = Fake<IReadOnlyGroup>.Of((name, _) => name == "GetDevices" ? new[] { converter } : null);
        var multiAxis = Fake<IReadOnlyExtensibleGroup>.Of((name, _) => name switch
        {
            "get_Type" => MultiAxisGroupType.GetInstance(),
            "GetGroups" => new[] { axis },
            _ => null,
        });
        var changes = ChangeSet(new[] { Create<GroupChange>(multiAxis, "Name") });
        var results = new List<(string Id, Guid Rule, CalculationResult Result)>();
        // Records each UpdateResult call as id, rule id and result, so the assertions can check
        // that the rule wrote exactly one result.
        var status = Fake<IStatusCalculationService>.Of((name, args) =>
        {
            if (name == "UpdateResult")
                results.Add(((string)args[0], (Guid)args[1], (CalculationResult)args[2]));
            return null;
        });

        // The provider must hold exactly one graph-triggered rule, and its When has to accept the
        // rename before Then runs.
        var rule = new MultiAxisRulesProvider().GraphTriggeredRules.Single();
        Assert.True(rule.When(changes));
        ((IGraphTriggeredRule)rule).Then(status, Fake<IReadOnlyGraph>.Of(), changes);

        var (id, ruleId, result) = Assert.Single(results);
        Assert.Equal(("fc1", rule.RuleId), (id, ruleId));
        Assert.Equal(CalculationResultType.Warning, result.ResultType);
    }
}
