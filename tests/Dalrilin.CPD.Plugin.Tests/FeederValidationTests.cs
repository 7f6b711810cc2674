using System;
using System.Linq;
using System.Reflection;
using Cyravex.Plugin;
using Cyravex.Plugin.Product.LoadFeeder;
using Moq;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Product;
using Siemens.Dalrilin.CPD.Product.Objects.LoadFeeder;
using Xunit;

namespace Dalrilin.CPD.Plugin.Tests;

/// <summary>
/// The IEC feeder validation that the plug-in registers with the host's transaction notification
/// (CreateAndRegisterFeederIecValidator, which OnConfigured reaches only after the program modules: called here behind them).
/// </summary>
public class FeederValidationTests
{
    [Fact]
    public void A_socket_feeder_with_the_default_fused_protection_is_made_fuseless_by_the_validation()
    {
        var host = new DesignerHost();
        var infeed = host.Plugin.InfeedHelperIec.CreateNewInfeed(host.Graph, host.Store.Project, "test");
        host.Plugin.LoadFeederIecGroupCreator.CreateNewLoadFeeder(
            new CreateLoadFeederGroupInfo(infeed.Group) { ElectricalLoadType = CpdElectricalLoadType.PowerSocket }, host.Graph);
        typeof(CpdDesktopPlugin).GetMethod("CreateAndRegisterFeederIecValidator", BindingFlags.NonPublic | BindingFlags.Instance)!.Invoke(host.Plugin, null);
        var validate = (Action<IGraph, GraphChangeSet>)Mock.Get(host.Backend.Object.TransactionNotification).Invocations
            .Last(call => call.Method.Name == nameof(ITransactionNotification.Register)).Arguments[0];
        var feeder = Assert.Single(host.Plugin.Environments.Iec.GetFeeders(host.Graph));
        var fused = feeder.ProtectionType;

        // The host's notification after the transaction that created the socket load.
        validate(host.Graph, CableDimensioningTests.ChangeSetCreating(host.Graph.GetDevice(feeder.AssociatedLoad.DeviceId)));

        // Sockets take no fuses: the feeder falls back to its breaker.
        Assert.Equal(ProtectionType.Fused, fused);
        Assert.Equal(ProtectionType.Fuseless, host.Plugin.Environments.Iec.GetFeeders(host.Graph).Single().ProtectionType);
    }
}
