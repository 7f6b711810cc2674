/*
 * Drives RuleFactory's rules end to end on small solution graphs built in memory. AddDevice builds
 * a device with one rack and numbered slots. RuleFactory gets fake services whose only real answer
 * is article-group membership. The results of every rule are gathered into one list, which the
 * investigators turn into messages or the enforcers use to change the graph itself. Fake answers
 * any service interface through DispatchProxy, and S7RulesTests uses it too; the two ResultList
 * classes give the filtering view that investigators and enforcers query.
 */
using System.Collections;
using System.Reflection;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype;
using Cyravex.Shared.FeatureFlag;
using Xunit;

namespace Cyravex.Rules.Tests;

/// <summary>
/// The RulesPrototype mechanism as the program's rule engine joins it: RuleFactory's rules run on the solution
/// graph into one result list, then RuleFactory's investigators turn the results into messages.
/// </summary>
public class RulesPrototypeTests
{
    [Fact]
    public void DriveControllerWithoutCpuGetsTheNoCpuErrorAndTheOneWithCpuNone()
    {
        var graph = SolutionFactory.CreateGraphWithSolutionAndProject("Solution", "Project");
        var withCpu = AddDevice(graph, "S7_1500_Drive_Controller", "CPU-1");
        var withoutCpu = AddDevice(graph, "S7_1500_Drive_Controller", "DRIVE-1");

        // Only the pair (CPU-1, Cpu) answers true to IsMemberOfArticleGroup, so DRIVE-1 is in no
        // group at all.
        var messages = Run(graph, ("CPU-1", "Cpu"));

        // Assert.Single fails whether the NoCpu message is missing or reported twice, and the next
        // lines tie it to the device holding DRIVE-1.
        var noCpu = Assert.Single(messages, m => m.Id == "S71500DriveController.NoCpu");
        Assert.Equal(MessageType.Error, noCpu.Type);
        Assert.Same(withoutCpu, noCpu.AssociatedObject.Identifiable);
        // The null-conditional skips messages without an associated object; none of the others may
        // be a NoCpu message for the device holding CPU-1.
        Assert.DoesNotContain(messages, m => m.AssociatedObject?.Identifiable == withCpu && m.Id == noCpu.Id);
    }

    [Fact]
    public void Et200ProPowerModuleRightAfterInterfaceModuleBreaksTheSlotOrderAndPassesTheTerminalModuleRule()
    {
        var graph = SolutionFactory.CreateGraphWithSolutionAndProject("Solution", "Project");
        // Slots 1 and 2 hold the interface module and the power module, which makes the power
        // module the interface module's direct neighbour.
        AddDevice(graph, "ET200_PRO", "IM-1", "PME-1");

        var messages = Run(graph, ("IM-1", "Interfacemodule"), ("PME-1", "PowermoduleElectronic"));

        var slotOrder = Assert.Single(messages, m => m.Id == "Et200Pro.PowerModuleElectronicAfterImRule");
        Assert.Equal(MessageType.Error, slotOrder.Type);
        // The same configuration must not also raise the ambiguous-terminal-module message.
        Assert.DoesNotContain(messages, m => m.Id == "ET200_PRO.OnImportAmbiguousTerminalModuleRule");

        // The power module one slot further on is no longer the interface module's right neighbour.
        var apart = SolutionFactory.CreateGraphWithSolutionAndProject("Solution", "Project");
        // The null leaves slot 2 empty, which moves the power module to slot 3.
        AddDevice(apart, "ET200_PRO", "IM-1", null, "PME-1");
        Assert.DoesNotContain(Run(apart, ("IM-1", "Interfacemodule"), ("PME-1", "PowermoduleElectronic")),
            m => m.Id == slotOrder.Id);
    }

    [Fact]
    public void SentronRackWithTooFewSlotsIsFilledUpByTheEnforcersAndGetsNoSecondRack()
    {
        var graph = SolutionFactory.CreateGraphWithSolutionAndProject("Solution", "Project");
        // The rack starts with two slots, both empty, and no module is in any article group,
        // because Factory() below gets no pairs.
        var device = AddDevice(graph, "Sentron", "BREAKER-1", null, null);

        // As the engine enforces: the rules run first, then the enforcers in the order of their priority group.
        var factory = Factory();
        // Every rule's Execute is enumerated into one list before any enforcer runs, so each
        // enforcer sees the results of all rules together.
        var results = new ResultList(factory.Rules(graph).SelectMany(rule => rule.Execute()));
        // OrderBy sorts ascending, so the enforcers with the lowest Priority value run first; all
        // of them share one result list and change the graph in place.
        foreach (var enforcer in factory.Enforcers().OrderBy(e => e.PriorityGroup.Priority)) enforcer.Execute(results, graph);

        // Assert.Single on the racks checks that the enforcers grew the existing rack to 10 slots
        // rather than adding a second rack.
        var rack = Assert.Single(graph.GetRacks(device));
        Assert.Equal(10, rack.GetSlots(graph, false).Count());
    }

    /// <summary>A device with one rack whose slots 1, 2, ... hold the given modules (null: empty slot).</summary>
    private static Device AddDevice(ISolutionGraph graph, string deviceType, params string[] mlfbs)
    {
        // The device name is the device type followed by the graph's node count at the time of the
        // call.
        var device = graph.CreateDevice(graph.GetProjects(graph.GetSolution()).First(), deviceType + "-" + graph.Nodes.Count(), deviceType);
        var rack = SolutionFactory.CreateRack("RACK-1");
        // The rack goes to position 0 of the device.
        device.Add(rack, graph, 0);
        for (var i = 0; i < mlfbs.Length; i++)
        {
            // Slot name and position are both i + 1, so the first module sits in slot 1, whereas
            // S7RulesTests counts slots from 0.
            var slot = SolutionFactory.CreateSlot((i + 1).ToString(), i + 1);
            rack.Add(slot, slot.SlotPositionInRack, graph);
            // A null entry still creates the slot but leaves it empty; that is how gaps are
            // placed.
            if (mlfbs[i] != null) slot.Add(SolutionFactory.CreateModule(mlfbs[i]), graph);
        }
        return device;
    }

    private static List<IMessage> Run(ISolutionGraph graph, params (string Mlfb, string Group)[] members)
    {
        var factory = Factory(members);
        // All results go into one list before any investigator runs, so an investigator can relate
        // results from different rules.
        var results = new ResultList(factory.Rules(graph).SelectMany(rule => rule.Execute()));
        // ToList makes the investigators run now, while the result list is complete, and the
        // messages come back in investigator order.
        return factory.Investigators().SelectMany(investigator => investigator.Investigate(results)).ToList();
    }

    /// <summary>
    /// Every service RuleFactory takes is a Fake; only the product service receives the membership
    /// pairs.
    /// </summary>
    private static RuleFactory Factory(params (string Mlfb, string Group)[] members) =>
        new(Fake<IProductService>.Create(members), Fake<ICalculationServiceLocator>.Create(), Fake<IFeatureService>.Create(),
            Fake<IDeviceFactoryService>.Create(), Fake<IUniqueEquipmentIdentifierService>.Create());

    /// <summary>
    /// The services the rules ask: article-group membership comes from the test; any other question gets the
    /// empty answer (false, null, nothing), as for product data that holds nothing more.
    /// </summary>
    public class Fake<T> : DispatchProxy
    {
        /// <summary>
        /// Defaults to empty, so a fake created without pairs answers false to every membership
        /// question.
        /// </summary>
        private (string Mlfb, string Group)[] _members = [];

        public static T Create(params (string Mlfb, string Group)[] members)
        {
            // DispatchProxy.Create builds a T that routes every call to Invoke on a new Fake<T>;
            // the cast through object reaches that instance so the pairs can be stored.
            var service = Create<T, Fake<T>>();
            ((Fake<T>)(object)service)._members = members;
            return service;
        }

        protected override object Invoke(MethodInfo method, object[] args)
        {
            // The match is on the method name alone and compares the tuple exactly and
            // case-sensitively, e.g. ("CPU-1", "Cpu") matches but ("cpu-1", "Cpu") does not.
            if (method.Name == nameof(IProductService.IsMemberOfArticleGroup))
                return _members.Contains(((string)args[0], (string)args[1]));
            var type = method.ReturnType;
            // Void calls need no value, and string answers are null rather than empty.
            if (type == typeof(void) || type == typeof(string)) return null;
            // Value types get their default, e.g. false for bool, 0 for int, the zero member for
            // an enum.
            if (type.IsValueType) return Activator.CreateInstance(type);
            // A generic enumerable return type such as IEnumerable<Device> gets an empty array of
            // its first type argument; every other reference type gets null.
            return type.IsGenericType && typeof(IEnumerable).IsAssignableFrom(type)
                ? Array.CreateInstance(type.GetGenericArguments()[0], 0)
                : null;
        }
    }

    /// <summary>The result list the investigators read (the program's one lives in its rule engine).</summary>
    private sealed class ResultList(IEnumerable<IResult> results) : IReadOnlyResultList
    {
        /// <summary>
        /// The results are copied once at construction, so any lazy query passed in is enumerated
        /// here and the list stays a fixed snapshot.
        /// </summary>
        private readonly List<IResult> _results = results.ToList();
        public int Count => _results.Count;
        public IEnumerator<IResult> GetEnumerator() => _results.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        /// <summary>
        /// True if any result of that type reports IsTrue; on an empty list this is false.
        /// </summary>
        public bool AnyIsTrue<TResult>() where TResult : IBooleanResult => _results.OfType<TResult>().Any(r => r.IsTrue);
        /// <summary>
        /// Narrows to the object first, then asks AnyIsTrue on that narrowed list.
        /// </summary>
        public bool AnyIsTrue<TResult>(IBusinessObject obj) where TResult : IBooleanResult => For(obj).AnyIsTrue<TResult>();
        /// <summary>
        /// Keeps results whose associated object Equals obj and returns a new list, so filters
        /// chain, e.g. For(device).AnyIsTrue&lt;T&gt;().
        /// </summary>
        public IReadOnlyResultList For(IBusinessObject obj) => new ResultList(_results.Where(r => r.AssociatedObject.Equals(obj)));
        /// <summary>
        /// The type filter runs before the object filter, and each step builds a new list.
        /// </summary>
        public IReadOnlyResultList<TResult> For<TResult>(IBusinessObject obj) where TResult : IResult => Of<TResult>().For(obj);
        public IReadOnlyResultList<TResult> For<TResult>(IBusinessObject obj, Func<TResult, bool> predicate) where TResult : IResult =>
            Of<TResult>().For(obj, predicate);
        public IReadOnlyResultList<TResult> Of<TResult>() where TResult : IResult => new ResultList<TResult>(_results.OfType<TResult>());
        /// <summary>
        /// Filters on the runtime type of the associated object, so results of derived business
        /// objects are kept too.
        /// </summary>
        public IReadOnlyResultList In<TBusinessObject>() where TBusinessObject : IBusinessObject =>
            new ResultList(_results.Where(r => r.AssociatedObject is TBusinessObject));
    }

    private sealed class ResultList<TResult>(IEnumerable<TResult> results) : IReadOnlyResultList<TResult> where TResult : IResult
    {
        private readonly List<TResult> _results = results.ToList();
        public int Count => _results.Count;
        public IEnumerator<TResult> GetEnumerator() => _results.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        /// <summary>
        /// Without a predicate, For passes one that accepts every result.
        /// </summary>
        public IReadOnlyResultList<TResult> For(IBusinessObject obj) => For(obj, _ => true);
        public IReadOnlyResultList<TResult> For(IBusinessObject obj, Func<TResult, bool> predicate) =>
            new ResultList<TResult>(_results.Where(r => r.AssociatedObject.Equals(obj) && predicate(r)));
        public IReadOnlyResultList<TResult> In<TBusinessObject>() where TBusinessObject : IBusinessObject =>
            new ResultList<TResult>(_results.Where(r => r.AssociatedObject is TBusinessObject));
    }
}
