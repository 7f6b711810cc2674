/*
 * Builds a solution with two S7-1500 drive controllers. One holds a CPU-1 module, which the fake
 * product service puts in article group Cpu. The other holds DRIVE-1. The test runs the rule
 * engine service over the graph and checks that only the second device gets the NoCpu error, that
 * the Updated event carries the same message, and that the business selection is left as it was.
 * Fake<T> stands in for every service the RuleFactory and the service ask.
 */
using System.Collections;
using System.Reflection;
using Cyravex.Base.Rules;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results;
using Cyravex.SelectionTool.Program.Solution.RulePrototype.Results;
using Cyravex.SelectionTool.Program.Solution.RulePrototype.Service;
using Cyravex.SelectionTool.Program.State.Business;
using Cyravex.Shared.FeatureFlag;
using Xunit;

namespace Cyravex.SelectionTool.Program.Tests;

/// <summary>
/// The rule engine service (041) as the shell's container joins it (267 BootstrapperBase: RuleEngineService over the
/// ResultList whose static results come from GlobalResultFactory and the business state machine; 030's RuleFactory added
/// to the RulesManager).
/// </summary>
public class RuleEngineServiceTests
{
    [Fact]
    public void UpdateReportsTheDriveControllerWithoutCpuAndTellsItsListeners()
    {
        // The graph holds one solution with one project.
        var graph = SolutionFactory.CreateGraphWithSolutionAndProject("Solution", "Project");
        var project = graph.GetProjects(graph.GetSolution()).First();
        var withCpu = AddDevice(graph, project, "CPU-1");
        var withoutCpu = AddDevice(graph, project, "DRIVE-1");

        var businessState = new StateMachineClientBusiness(graph);
        // The drive without a CPU is selected first, so the final assertion can show that Update
        // keeps this selection.
        businessState.SelectDevice(withoutCpu);
        var rulesManager = new RulesManager();
        // (CPU-1, Cpu) is the only membership given, so DRIVE-1 belongs to no group.
        rulesManager.Add(new RuleFactory(Fake<IProductService>.Create(("CPU-1", "Cpu")), Fake<ICalculationServiceLocator>.Create(),
            Fake<IFeatureService>.Create(), Fake<IDeviceFactoryService>.Create(), Fake<IUniqueEquipmentIdentifierService>.Create()));
        var service = new RuleEngineService(new ResultList(new GlobalResultFactory(businessState)), Fake<IFeatureService>.Create(),
            rulesManager, graph);
        IEnumerable<IMessage> reported = null;
        // Keeps the event's messages so they can be compared with the returned list.
        service.Updated += (_, e) => reported = e.Messages.Messages;

        var messages = service.Update(graph).Messages.ToList();

        // Assert.Single fails if there are no NoCpu messages or more than one.
        var noCpu = Assert.Single(messages, m => m.Id == "S71500DriveController.NoCpu");
        Assert.Equal(MessageType.Error, noCpu.Type);
        Assert.Same(withoutCpu, noCpu.AssociatedObject.Identifiable);
        Assert.DoesNotContain(messages, m => m.Id == noCpu.Id && m.AssociatedObject.Identifiable == withCpu);
        Assert.Contains(noCpu, reported);
        Assert.Same(withoutCpu, businessState.GetSelectedDevice());
    }

    /// <summary>An S7-1500 drive controller with one rack whose first slot holds the given module.</summary>
    private static Device AddDevice(ISolutionGraph graph, Project project, string mlfb)
    {
        // The module's number is appended to the name, so the two devices get different names.
        var device = graph.CreateDevice(project, "S7_1500_Drive_Controller-" + mlfb, "S7_1500_Drive_Controller");
        var rack = SolutionFactory.CreateRack("RACK-1");
        // The rack goes in at index 0, and the slot at its own position 1.
        device.Add(rack, graph, 0);
        var slot = SolutionFactory.CreateSlot("1", 1);
        rack.Add(slot, slot.SlotPositionInRack, graph);
        slot.Add(SolutionFactory.CreateModule(mlfb), graph);
        return device;
    }

    /// <summary>
    /// The services the rules ask: article-group membership comes from the test; any other question gets the empty
    /// answer (false, null, nothing), as for product data that holds nothing more.
    /// </summary>
    public class Fake<T> : DispatchProxy
    {
        /// <summary>
        /// Empty by default, so a fake created without members answers false to every membership
        /// query.
        /// </summary>
        private (string Mlfb, string Group)[] _members = [];

        public static T Create(params (string Mlfb, string Group)[] members)
        {
            // DispatchProxy generates a type that implements T and derives from Fake<T>. The cast
            // goes through object because T and Fake<T> are not related at compile time.
            var service = Create<T, Fake<T>>();
            ((Fake<T>)(object)service)._members = members;
            return service;
        }

        protected override object Invoke(MethodInfo method, object[] args)
        {
            // The match is on the method name only, and the two arguments are taken as strings.
            // For example, ("CPU-1", "Cpu") gives true and ("DRIVE-1", "Cpu") gives false.
            if (method.Name == nameof(IProductService.IsMemberOfArticleGroup))
                return _members.Contains(((string)args[0], (string)args[1]));
            var type = method.ReturnType;
            if (type == typeof(void) || type == typeof(string)) return null;
            // Value types get their default, such as false for bool or 0 for int.
            if (type.IsValueType) return Activator.CreateInstance(type);
            // A generic enumerable such as IEnumerable<Device> gets an empty array of its first
            // type argument. Any other reference type gets null.
            return type.IsGenericType && typeof(IEnumerable).IsAssignableFrom(type)
                ? Array.CreateInstance(type.GetGenericArguments()[0], 0)
                : null;
        }
    }
}
