/*
 * Runs the suitability view model over a SuitabilityDetailsController whose strategy factory joins
 * a fake topology provider and event subscription manager to the SS_GetDriveCliqTopology service.
 * Raising the captured InputChanged handler makes the controller request the topology again. The
 * answer is posted to the pump context, and the view model formats the unused endpoints with the
 * translated message.
 */
using System;
using System.Threading;
using Desktop.Common.Infrastructure.Commons;
using Desktop.DQ.Infrastructure.Broker.EventManagers;
using Desktop.DQ.UI.Backend.ControllerContext.Factories;
using Desktop.DQ.UI.Backend.Controllers;
using Desktop.DQ.UI.Backend.Interfaces;
using Desktop.DQ.UI.Frontend.ViewModels.SubViewModels;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.Infrastructure.Globalization;
using Shared.Common.UI.Backend.Suitability;
using Shared.DQ.ApplicationServices.SS_GetDriveCliqTopology;
using Shared.DQ.DomainModel;
using Shared.DQ.DomainServices.Interfaces;
using Shared.DQ.Infrastructure.Adapter.Interfaces;
using Shared.DQ.Infrastructure.Factories.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.Services.Tests;
using Siemens.Sizer.Logging.Interfaces;
using Xunit;

namespace Desktop.Converter.DQ.Tests;

public class DQSuitabilityViewModelTests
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

    [Fact]
    public void Suitability_view_lists_the_unused_devices_of_the_topology_its_controller_gets_from_the_service()
    {
        var context = new PumpContext();
        // Installed before the view model and controller are built, so service continuations land
        // in the pump queue.
        SynchronizationContext.SetSynchronizationContext(context);
        var logging = Fake<ISizerLogging>.Of((m, _) => m == "GetLogger" ? Fake<ISizerLogger>.Of() : null);
        // The project and the selection manager return the same adapter with id dq-1, so the
        // controller and the strategy factory work on one device.
        var adapter = Fake<IDriveCliqAdapter>.Of((m, _) => m == "get_Id" ? "dq-1" : null);
        var project = Fake<IProject>.Of((m, _) => m == "GetDriveCliqAdapter" ? adapter : null);

        // The topology the project holds: one motor module that the wiring leaves unconnected.
        var topology = new DQTopologyData
        {
            ValidationValues = new ValidationValues { UnusedEndpoints = [new DriveCliqEndpoint("mm") { FullName = "Motor Module 1" }] },
        };
        // Availability is reported as true with no entries, and the provider hands out the fixed
        // topology with its one unused endpoint.
        var provider = Fake<ITopologyProvider>.Of((m, _) => m switch
        {
            "ProvideAvailabilityData" => new DqTopologyAvailabilityData(true, []),
            "ProvideTopology" => topology,
            _ => null,
        });
        EventHandler inputChanged = null;
        // Every handler added to InputChanged is kept so the test can raise it later; if nothing
        // subscribes, the later call throws on null.
        var events = Fake<IEventSubscriptionManager>.Of((m, args) =>
        {
            if (m == "add_InputChanged") inputChanged += (EventHandler)args[0];
            return null;
        });
        var strategyFactory = new GetDQTopologyControllerStrategyFactory(project, logging,
            Fake<IDQTopologyProviderFactory>.Of((m, _) => m == "Create" ? provider : null),
            Fake<IDQEventSubscriptionManagerFactory>.Of((m, _) => m == "CreateTopologyEventSubscriptionManager" ? events : null),
            new SS_GetDriveCliqTopology(new ServiceInfrastructure(null, logging)));
        var selection = Fake<IDriveCliqSelectionManager>.Of((m, _) => m == "get_SelectedDQAdapter" ? adapter : null);
        var controller = new SuitabilityDetailsController(selection, Fake<ISuitabilityDetailFactory>.Of(), strategyFactory);
        // The unused-devices key translates to a format with a placeholder; every other key gives
        // complete, which serves as the text to wait past.
        var globalization = Fake<ISizerGlobalization>.Of((m, args) => m == "GetTranslatedText"
            ? ((string)args[0] == "ID_DriveCliqValidationWarningMessage_UnusedDevices" ? "Not connected:{0}" : "complete")
            : null);

        var viewModel = new SuitabilityViewModel(controller, globalization);
        viewModel.Initialize();

        // The device's topology changes: the controller's state machine asks the service again. (The first answer may
        // already have arrived on the background task, so the text before it is not checked.)
        inputChanged(this, EventArgs.Empty);
        // Waits until the text differs from complete, so a first answer that was already formatted
        // still satisfies the loop once the second arrives.
        context.PumpUntil(() => viewModel.UnusedEndpoints != "complete");

        // With one endpoint the placeholder receives a newline followed by its full name, giving
        // Not connected: then Motor Module 1 on the next line.
        Assert.Equal("Not connected:" + Environment.NewLine + "Motor Module 1", viewModel.UnusedEndpoints);
        Assert.Empty(viewModel.Details);
        viewModel.Deinitialize();
    }
}
