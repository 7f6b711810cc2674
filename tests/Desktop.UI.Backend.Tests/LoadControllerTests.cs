/*
 * Tests load UI backend controllers and provides two shared helpers. PumpContext queues posted
 * callbacks so that the test thread runs them, and Logging is a fake logging instance that the
 * other test classes reuse. The mechanical system test runs a real calculation service through a
 * ConfigurationController over a faked chain of project, axis, load adapter, load group and
 * mechanical system. It pumps until the strategy reports success and checks the calculated spindle
 * inertia. The CSV tests write the controller's own template to a temporary file, append data rows
 * and import them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.Infrastructure.Inputformats.Csv;
using Desktop.Load.Infrastructure.Factories;
using Desktop.Load.Infrastructure.Factories.Interfaces;
using Desktop.Load.Infrastructure.MechanicalSystems;
using Desktop.Load.UI.Backend.Controller;
using Desktop.Load.UI.Backend.LoadCycle;
using Desktop.Load.UI.Backend.MechanicalSystems;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using SearchServiceState = Desktop.Common.UI.Backend.Controller.SearchServiceState;
using Shared.Load.ApplicationServices.Common.SS_CalculateDiscretizedLoad;
using Shared.Load.ApplicationServices.LoadCycle.SS_CalculateLoadCycle;
using Shared.Load.ApplicationServices.MechanicalSystems.SS_CalculateMechanicalSystem;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using Shared.Load.Infrastructure.Adapter.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.Services.Tests;
using Siemens.Sizer.Logging.Interfaces;
using Siemens.Sizer.UnitHandling.Ids;
using Xunit;

namespace Desktop.UI.Backend.Tests;

public class LoadControllerTests
{
    /// <summary>
    /// The UI thread's part: a service's continuation comes back to the thread that called RequestAsync, so the test thread pumps them.
    /// </summary>
    internal sealed class PumpContext : SynchronizationContext
    {
        /// <summary>
        /// BlockingCollection is thread safe and keeps FIFO order by default, so continuations
        /// posted from worker threads run in the order they arrived.
        /// </summary>
        private readonly System.Collections.Concurrent.BlockingCollection<(SendOrPostCallback, object)> _queue = new();

        /// <summary>
        /// Post only enqueues; nothing runs until a test thread calls PumpUntil.
        /// </summary>
        public override void Post(SendOrPostCallback d, object state) => _queue.Add((d, state));

        /// <summary>
        /// The condition is checked before each take, and TryTake waits at most 25 ms, so an idle
        /// queue does not spin and the 10-second deadline is still checked. Callbacks run on the
        /// calling thread. The final assert fails the test on timeout, and callbacks still queued
        /// once the condition holds are left unrun.
        /// </summary>
        public void PumpUntil(Func<bool> done)
        {
            for (var deadline = DateTime.UtcNow.AddSeconds(10); !done() && DateTime.UtcNow < deadline;)
                if (_queue.TryTake(out var item, 25))
                    item.Item1(item.Item2);
            Assert.True(done());
        }
    }

    /// <summary>
    /// GetLogger hands out a new fake logger; every other logging member returns null.
    /// </summary>
    internal static readonly ISizerLogging Logging = Fake<ISizerLogging>.Of((m, _) => m == "GetLogger" ? Fake<ISizerLogger>.Of() : null);

    [Fact]
    public void MechanicalSystem_is_calculated_through_the_configuration_controller_and_its_service()
    {
        // A ball screw as the load selector defines it, with the spindle given by the user.
        MechanicalSystemDefinition ballScrew = new MechanicalSystemsLoader().GetMechanicalSystemDefinitions().Single(d => d.Name == "BallScrew");
        var values = new List<ParameterValue>
        {
            new() { Name = "SpindleDiameter", Value = 0.04, SigDigit = 3 },
            new() { Name = "SpindleLength", Value = 1.2, SigDigit = 3 },
            new() { Name = "SpindleDensity", Value = 7.85, SigDigit = 3 },
        };
        // For the Try methods the fake writes the value into args[0], which becomes the out
        // argument, and returns true; members not listed return null.
        IMechanicalSystem mechanicalSystem = Fake<IMechanicalSystem>.Of((m, args) =>
        {
            switch (m)
            {
                case "get_Id": return "mech-1";
                case "TryGetMechanicalSystemDefinition": args[0] = ballScrew; return true;
                case "TryGetParameterValues": args[0] = values; return true;
                // Empty unit and selector maps leave the values as given.
                case "TryGetUnitValues": args[0] = new Dictionary<string, UnitId>(); return true;
                case "TryGetSelectorValues": args[0] = new Dictionary<string, string>(); return true;
                default: return null;
            }
        });
        ILoadGroup loadGroup = Fake<ILoadGroup>.Of((m, _) => m == "GetMechanicalSystem" ? mechanicalSystem : null);
        ILoadAdapter loadAdapter = Fake<ILoadAdapter>.Of((m, _) => m switch { "GetAxisId" => "axis-1", "GetLoadGroup" => loadGroup, _ => null });
        IReadOnlyAxis axis = Fake<IReadOnlyAxis>.Of((m, _) => m == "GetLoadAdapter" ? loadAdapter : null);
        // The project hands out the axis only for "axis-1", the id the load adapter reports, so
        // the calculator factory reaches the same mechanical system.
        IReadOnlyProject project = Fake<IReadOnlyProject>.Of((m, args) => m == "GetAxis" && (string)args[0] == "axis-1" ? axis : null);

        var context = new PumpContext();
        SynchronizationContext.SetSynchronizationContext(context);
        var infrastructure = new ServiceInfrastructure(null, Logging);
        // The service and its job share one infrastructure with a null first argument and the
        // shared fake logging.
        var service = new SS_CalculateMechanicalSystem(new CalculateMechanicalSystemServiceJob(infrastructure), infrastructure);
        IChangeObserver observer = Fake<IChangeObserver>.Of();
        var strategy = new CalculateMechanicalSystemControllerStrategy(loadAdapter, new MechanicalSystemCalculatorFactory(project), observer);
        var controller = new ConfigurationController(strategy, service, mechanicalSystem, observer, Logging.GetLogger("test"));

        // Initialize starts the calculation asynchronously, which is why the test pumps on the
        // strategy's state next.
        controller.Initialize();

        context.PumpUntil(() => strategy.State == SearchServiceState.ServiceSucceeded);
        ParameterValue inertia = controller.MechanicalData.Single(p => p.Name == "SpindleMomentOfInertia");
        // J = rho * pi * (d/2)^4 * l / 2, with the density in kg/dm^3.
        Assert.Equal(1000 * 7.85 * Math.Pow(0.02, 4) * Math.PI * 1.2 / 2, inertia.Value!.Value, 9);
        // The calculated value is marked read-only, while the given spindle values keep their
        // inputs.
        Assert.True(inertia.IsReadOnly);
        Assert.Contains(controller.MechanicalData, p => p.Name == "SpindleDiameter" && p.Value == 0.04);
        controller.Deinitialize();
    }

    /// <summary>
    /// The discretizing and load cycle services are empty fakes, since import and template
    /// generation are checked without them.
    /// </summary>
    private static LoadCycleImportController ImportController()
    {
        ILoadAdapter loadAdapter = Fake<ILoadAdapter>.Of();
        IAxis axis = Fake<IAxis>.Of((m, _) => m == "GetLoadAdapter" ? loadAdapter : null);
        return new LoadCycleImportController(
            Fake<IServiceBase<CalculateDiscretizedLoadInput, CalculateDiscretizedLoadResult>>.Of(),
            Fake<IServiceBase<CalculateLoadCycleServiceInput, CalculateLoadCycleServiceResult>>.Of(),
            axis, Fake<IChangeObserver>.Of(), Logging.GetLogger("test"), Fake<ILoadDiscretizerFactory>.Of());
    }

    [Fact]
    public void LoadCycle_is_imported_from_a_csv_file()
    {
        // The GUID in "N" format makes the temporary name unique; the file name without its
        // extension becomes the load name.
        string path = Path.Combine(Path.GetTempPath(), $"cycle-{Guid.NewGuid():N}.csv");
        var controller = ImportController();
        // The template the controller writes is the header the import reads.
        controller.GenerateCsvTemplate(path);
        // Fields are separated by semicolons, and "0,5" is read as 0.5. The first row's 1500 rpm
        // becomes 1500/60 = 25 1/s. The second row's "yes" gives no brake because the drive ends
        // the first row at 1500, while the third row's follows a standstill and gives a brake.
        File.AppendAllLines(path, ["0,5;1500;10;12;0.01;no", "1;0;12;0;0.01;yes", "2;0;0;0;0.01;yes"]);
        try
        {
            var data = controller.ImportFromCsv(path);

            Assert.Equal(Path.GetFileNameWithoutExtension(path), data.Load.LoadName);
            Assert.Equal([0.5, 1, 2], data.Load.LoadSegments.Select(s => s.Duration));
            // Speeds are read in rpm and stored in 1/s.
            Assert.Equal(25, data.Load.LoadSegments[0].EndSpeed);
            Assert.Equal(12, data.Load.LoadSegments[1].StartEffectStatic);
            // Torque off is a brake only while the drive stands still before and in the segment.
            Assert.Equal([false, false, true], data.Load.LoadSegments.Select(s => s.Brake));
        }
        finally
        {
            // The temporary file is removed even when an assert fails.
            File.Delete(path);
        }
    }

    [Fact]
    public void LoadCycle_import_reports_the_malformed_line()
    {
        string path = Path.Combine(Path.GetTempPath(), $"cycle-{Guid.NewGuid():N}.csv");
        var controller = ImportController();
        controller.GenerateCsvTemplate(path);
        // The second data row carries "fast" in its second field, which cannot be read as a
        // number.
        File.AppendAllLines(path, ["0,5;1500;10;12;0.01;no", "1;fast;12;0;0.01;yes"]);
        try
        {
            var error = Assert.Throws<CsvParseException>(() => controller.ImportFromCsv(path));
            // (4, 2) points to that second appended row and its second field, so Row also counts
            // the template lines written before the data.
            Assert.Equal((4, 2), (error.Row, error.Cell));
        }
        finally
        {
            File.Delete(path);
        }
    }
}
