using Cyravex.Base.SelectionTool.ChangeTracking;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.GeneralInitial;
using Cyravex.Transaction;
using Moq;
using Xunit;

namespace Cyravex.Base.Prism.Tests;

/// <summary>
/// The cam-number auto rule, run as the program runs its rules after a user's change: inside the change's transaction,
/// the change tracking of the solution graph as a global, the device as fact.
/// </summary>
public class CamNumbersAutoRuleTests
{
    [Fact]
    public void AUsersChangeOverACountTheRuleWroteIsNotFilledBack()
    {
        var graph = new SolutionGraph();
        var device = graph.CreateDevice(graph.CreateProject(graph.CreateSolution("S"), "P"), "PLC", "S7_1500");
        device["MotionEnabled"] = "True";
        device["CamTrackNumber"] = "1";
        device["CamOcNumber"] = "1";
        var changeTracking = new ChangeTrackingService();
        changeTracking.Manager.RegisterSubject(graph);
        var engine = new RulesEngine();
        engine.AddGlobal(graph);
        engine.AddGlobal(Mock.Of<IProductService>());
        engine.AddGlobal(changeTracking);
        engine.AddRule(new AutoCompleteCamNumbersDevicePropertiesAutoRule());

        void UserSets(string key, string value)
        {
            changeTracking.Manager.Transaction.Begin("Device.Change");
            device[key] = value;
            engine.RetractAll();
            engine.Assert(device);
            engine.FireAllRules();
            changeTracking.Manager.Commit(new TransactionContext("Device.Change"));
        }

        // Three tracks need three outputs: the rule writes the output count.
        UserSets("CamTrackNumber", "3");
        Assert.Equal(3, device.GetKeyValueAsInt("CamOcNumber"));

        // The user clears that count: both counts are reset instead of the rule's 3 coming back.
        UserSets("CamOcNumber", "0");
        Assert.Equal(0, device.GetKeyValueAsInt("CamOcNumber"));
        Assert.Equal(0, device.GetKeyValueAsInt("CamTrackNumber"));
    }
}
