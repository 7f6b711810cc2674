/*
 * Generates a DRIVE-CLiQ topology through the controller strategy and state machine that
 * GenerateDQTopologyControllerStrategyFactory creates. It uses the real
 * SS_GenerateDriveCliqTopology service and generator factories; fakes stand only for providers
 * that read databases or the project. Raising input on the strategy starts the service, and its
 * result comes back through the pump context. The test expects a single connection from the
 * control unit to the line module's X200.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Desktop.Common.UI.Backend.Controller;
using Desktop.DQ.UI.Backend.ControllerContext.Factories;
using Shared.CE.DomainServices.Interfaces.Database;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.DomainModel.Commons.DateTime;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.DQ.ApplicationServices.SS_GenerateDriveCliqTopology;
using Shared.DQ.DomainServices.EndpointArrangement;
using Shared.DQ.DomainServices.Interfaces;
using Shared.DQ.DomainServices.Providers;
using Shared.DQ.DomainServices.TopologyGeneration;
using Shared.DQ.Infrastructure.Factories.Interfaces;
using Shared.Services.Tests;
using Siemens.Sizer.Logging.Interfaces;
using Xunit;

namespace Desktop.Converter.DQ.Tests;

public class DQTopologyTests
{
    /// <summary>
    /// Queues posted callbacks and runs them only inside PumpUntil on the test thread, for up to 10
    /// seconds.
    /// </summary>
    private sealed class PumpContext : SynchronizationContext
    {
        private readonly System.Collections.Concurrent.BlockingCollection<(SendOrPostCallback, object)> _queue = new();

        public override void Post(SendOrPostCallback d, object state) => _queue.Add((d, state));

        public void PumpUntil(Func<bool> done)
        {
            for (var deadline = DateTime.UtcNow.AddSeconds(10); !done() && DateTime.UtcNow < deadline;)
                if (_queue.TryTake(out var item, 25))
                    item.Item1(item.Item2);
            Assert.True(done());
        }
    }

    private static DriveCliqEndpoint Endpoint(string id, EndpointDevice device, params Port[] ports) =>
        new(id)
        {
            EndpointDevice = device,
            IsCabinetInternal = true,
            Ports = ports.Select(p => new DriveCliqPort(p, DriveCliqConnector.RJ45SocketIP20, Speed.Megabit)).ToArray(),
        };

    [Fact]
    public void DQ_topology_is_generated_through_the_controller_strategy_and_its_state_machine()
    {
        // A service continues on the thread that called it (the UI thread in the program): the test thread pumps.
        var context = new PumpContext();
        SynchronizationContext.SetSynchronizationContext(context);
        var logging = Fake<ISizerLogging>.Of((m, _) => m == "GetLogger" ? Fake<ISizerLogger>.Of() : null);
        var infrastructure = new ServiceInfrastructure(null, logging);
        // Generator, arranger and hub creator are real; the hub properties and control electronics
        // database are empty fakes, and the hub creator receives an empty list.
        var generatorFactory = new TopologyGeneratorFactory(new DateTimeProvider(), new EndpointArrangerFactory(),
            new HubCreatorFactory(Fake<IHubPropertyProvider>.Of(), new DateTimeProvider(), Fake<IDBAdapterForControlElectronics>.Of(), []));
        var arrangement = new MultiAxisArrangementInfoProvider(Fake<IDcLinkProviderForDQ>.Of(), Fake<ITerminalModuleProviderForDQ>.Of());
        // The cable recommendation reads the cable database: here it keeps the generated connections as they are.
        var cables = Fake<ICableProvider>.Of((m, args) => m == "SelectRecommendedCables" ? args[0] : null);
        // Both provider factories answer Create with the prepared arrangement provider and cable
        // provider.
        var factory = new GenerateDQTopologyControllerStrategyFactory(
            logging,
            Fake<IDQArrangementInfoProviderFactory>.Of((m, _) => m == "Create" ? arrangement : null),
            Fake<IDQCableProviderFactory>.Of((m, _) => m == "Create" ? cables : null),
            new SS_GenerateDriveCliqTopology(infrastructure, generatorFactory));

        // Create returns the strategy and its state machine for dq-1 as a pair; the machine is
        // initialized before any input is raised.
        var (strategy, stateMachine) = factory.Create("dq-1");
        stateMachine.Initialize();

        // A control unit with four ports and a line module with three.
        var controlUnit = Endpoint("cu", EndpointDevice.S120_CU320_2, Port.X100, Port.X101, Port.X102, Port.X103);
        var lineModule = Endpoint("alm", EndpointDevice.ALM, Port.X200, Port.X201, Port.X202);
        // The second argument is an empty collection.
        strategy.RaiseInputChanged([controlUnit, lineModule], []);

        // A service that fails never reaches ServiceSucceeded, so the test then ends at the 10
        // second deadline with a failed assert.
        context.PumpUntil(() => strategy.ServiceState == SearchServiceState.ServiceSucceeded);
        var connection = Assert.Single(strategy.ServiceResult.Connections);
        // One tuple compares the module-end device, the motor-end device and the motor-end port
        // together.
        Assert.Equal(("cu", "alm", Port.X200), (connection.ModuleEndDevice.Id, connection.MotorEndDevice.Id, connection.MotorEndPort));
    }
}
