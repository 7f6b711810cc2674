/*
 * Runs larger control-electronics scenarios end to end over in-memory session storage: a control
 * unit broker driving the validation service, a motor status rule over stored states, and a
 * suitability controller reading a stored validation result. CreateControlUnit builds a real
 * control unit adapter over a fake graph in which the unit is connected to the given axes, and the
 * storage passed to it is the same one the assertions read later. Async continuations are routed
 * through PumpContext, so the test thread runs them itself until the awaited state appears.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Cyravex.Plugin;
using Desktop.CE.Infrastructure.Broker.ValidationBroker;
using Desktop.CE.PlugIn.Types.ControlUnit;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Motor.Infrastructure.Rules;
using Newtonsoft.Json;
using Shared.CE.ApplicationServices.VS_ControlUnitValidation;
using Shared.CE.DomainModel;
using Shared.CE.DomainModel.TerminalModules;
using Shared.CE.DomainModel.Validation;
using Shared.CE.DomainServices;
using Shared.CE.DomainServices.Interfaces;
using Shared.CE.DomainServices.Interfaces.Database;
using Shared.CE.DomainServices.Interfaces.Providers;
using Shared.CE.Infrastructure.Adapter.Interfaces;
using Shared.CE.Infrastructure.Factories;
using Shared.CE.Infrastructure.Interfaces.ControlUnit.Persistence.DataModels;
using Shared.CE.Infrastructure.Factories.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;
using Shared.Converter.DomainModel.FrequencyConverter;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.Services.Tests;
using Siemens.Sizer.Logging.Interfaces;
using Xunit;

namespace Desktop.CE.Tests;

public class CeJobTests
{
    /// <summary>
    /// Shared logging fake: GetLogger hands out a logger fake and every other call answers null.
    /// </summary>
    private static readonly ISizerLogging Logging = Fake<ISizerLogging>.Of((name, _) => name == "GetLogger" ? Fake<ISizerLogger>.Of() : null);

    /// <summary>
    /// The UI thread's part: continuations after a service's await come back to the thread that
    /// called RequestAsync, so the test thread pumps them.
    /// </summary>
    private sealed class PumpContext : SynchronizationContext
    {
        /// <summary>
        /// Thread-safe queue of posted callbacks with their state; Post only enqueues, so nothing
        /// runs until PumpUntil takes it off the queue.
        /// </summary>
        private readonly System.Collections.Concurrent.BlockingCollection<(SendOrPostCallback, object)> _queue = new();

        public override void Post(SendOrPostCallback d, object state) => _queue.Add((d, state));

        public void PumpUntil(Func<bool> done)
        {
            // Takes one callback at a time, waiting up to 25 ms for each try, and runs it on the
            // calling thread until done holds or ten seconds have passed.
            for (var deadline = DateTime.UtcNow.AddSeconds(10); !done() && DateTime.UtcNow < deadline;)
                if (_queue.TryTake(out var item, 25))
                    item.Item1(item.Item2);
            // A timeout falls through to this assertion, so the test fails instead of hanging.
            Assert.True(done());
        }
    }

    private const string CuId = "cu1";

    /// <summary>
    /// 115's control unit adapter of a unit in group "group1", as 191's control electronics
    /// adapter creates it, over a graph in which the unit is logically connected to the given axes.
    /// </summary>
    private static ControlUnitAdapter CreateControlUnit(MemoryStorage storage, params string[] axisIds)
    {
        const string cuId = CuId;
        var group = Fake<IReadOnlyGroup>.Of((name, _) => name == "get_Id" ? "group1" : null);
        // Declared before the connections so their get_Source handlers can capture it; it is
        // assigned below and is read only when a handler actually runs.
        IReadOnlyDevice device = null;
        // The unit's axis assignments: logical connections from the unit to each axis.
        var assignments = axisIds.Select(a => Fake<ILogicalConnection>.Of((name, args) => name switch
        {
            "get_Source" => device,
            "get_Target" => Fake<IReadOnlyAccessor>.Of((n, _) => n == "get_Id" ? a : null),
            "get_ConnectionTypeId" => LogicalConnectionGuids.ControlUnitAxisConnection,
            "GetProperty" when (string)args[0] == "AxisProperties" => JsonConvert.SerializeObject(new AxisPropertyContainer { ItemId = a }.ToPersisted()),
            _ => null
        })).ToArray();
        // The device hands out the axis connections only when asked for the control-unit-to-axis
        // connection type; any other type gets an empty array.
        device = Fake<IReadOnlyDevice>.Of((name, args) => name switch
        {
            "get_Id" => cuId,
            "GetGroup" => group,
            "GetContainers" => Array.Empty<IReadOnlyArticleContainer>(),
            "GetLogicalConnections" => (Guid)args[0] == LogicalConnectionGuids.ControlUnitAxisConnection ? assignments : Array.Empty<ILogicalConnection>(),
            _ => null
        });
        // The graph resolves only the unit's own id to this device and answers null for every
        // other lookup.
        var graph = Fake<IGraph>.Of((name, args) => name == "GetDevice" && (string)args[0] == cuId ? device : null);
        // The adapter reaches the graph and the session storage through this container, so the
        // storage passed in is where its flags and state end up.
        var services = Fake<IBackendServiceContainer>.Of((name, _) => name switch
        {
            "get_Graph" => graph,
            "get_SessionStorage" => storage,
            _ => null
        });
        return new ControlUnitAdapter(device, services, null, Fake<IReadOnlyControlElectronicsGroup>.Of(), null, null, null,
            Fake<ITerminalModuleProvider>.Of(), Fake<Shared.Common.DomainModel.Commons.IFeatureToggleState>.Of());
    }

    /// <summary>
    /// The CE broker (110) validates the two axes assigned to a control unit and stores the result
    /// through 115's control unit adapter, which keeps its flags and state in the session storage
    /// under 225's control unit storage names.
    /// </summary>
    [Fact]
    public void ControlUnitBroker_StoresTheAssignmentOfTwoAxes_ThroughTheControlUnitAdapter()
    {
        const string cuId = CuId;
        // Two axes in different control modes, one servo and one vector; the assertions below
        // expect the VectorXORServoError flag for this mix.
        var axes = new[] { ("ax1", ControlMode.Servo), ("ax2", ControlMode.Vector) };
        var storage = new MemoryStorage();
        var controlUnit = CreateControlUnit(storage, "ax1", "ax2");

        // The control electronics list only the adapter built above, so it is the unit the broker
        // validates.
        var controlElectronics = Fake<IControlElectronicsAdapter>.Of((name, _) => name == "GetControlUnits" ? new IControlUnitAdapter[] { controlUnit } : null);
        // GetAxis answers a new axis fake whose id is the requested id.
        var project = Fake<IProject>.Of((name, args) => name switch
        {
            "GetProjectGroupId" => "project",
            "get_ControlElectronics" => controlElectronics,
            "GetAxis" => Fake<Shared.Axis.Infrastructure.Adapter.Interfaces.IAxis>.Of((n, _) => n == "get_Id" ? args[0] : null),
            "GetDCLinksInProject" => Array.Empty<IDCLink>(),
            _ => null
        });
        // The two axes assigned to the unit, one in servo and one in vector control.
        var cuData = Fake<ICuValidationDataFactory>.Of((name, _) => name == "Create"
            ? new CuValidationData
            {
                SelectedCuInternalId = 7,
                AxisContainers = axes.Select(a => new ExtendedAxisPropertyContainer { ItemId = a.Item1, ControlMode = a.Item2 }).ToArray(),
                LineModuleContainers = Array.Empty<ExtendedLineModulePropertyContainer>(),
                TerminalModuleContainers = Array.Empty<TerminalModuleContainer>(),
                EncoderProviders = new Dictionary<string, IEncoderProviderForCu>(),
            }
            : null);
        // The CPU data is left empty; only the control unit part carries axes.
        var cpuData = Fake<ICpuValidationDataFactory>.Of((name, _) => name == "Create" ? new CpuValidationData() : null);
        // The database answers every GetControlUnitDataById call with this same data.
        var db = Fake<IDBAdapterForControlElectronics>.Of((name, _) => name == "GetControlUnitDataById"
            ? new ControlUnitData(7, "6SL0000-0CU00-0AA0", "", 1, "CU", null, null, 0, 6, null, null, null, 0, 0, 0, 0, 0, 0, 0, "CU",
                0, 0, 1, false, 6, 6, 6, 0, 0, ControlUnitType.CU3x0, default)
            : null);
        var infrastructure = new ServiceInfrastructure(null, Logging);
        var service = new VS_ControlUnitValidation(new ControlUnitValidationServiceJob(infrastructure, null, db,
            Fake<ITerminalModuleProvider>.Of(), Fake<Shared.Common.DomainModel.Commons.IFeatureToggleState>.Of()), infrastructure);

        // Installed before the broker is built and initialized, so continuations of the service
        // calls it starts are posted here and run only while PumpUntil pumps.
        var context = new PumpContext();
        SynchronizationContext.SetSynchronizationContext(context);
        var broker = new ValidateControlUnitBroker(Fake<IChangeObserver>.Of(), project, cuData, cpuData, service, Logging);
        // Initialize starts the validation, and its result arrives asynchronously through the
        // pumped context.
        broker.Initialize();

        // Pumps until the adapter reports Done or Failed, so a failure ends the wait early and is
        // then caught by the next assertion.
        context.PumpUntil(() => controlUnit.GetValidationState() is ValidationState.Done or ValidationState.Failed);
        Assert.Equal(ValidationState.Done, controlUnit.GetValidationState());
        Assert.True(controlUnit.GetAssignmentValidationData().Flags.VectorXORServoError);
        // The storage keys values by a pair of device id and value name.
        Assert.Equal(true, storage.Values[(cuId, "VectorXORServoError")]);
        // The ids are sorted, so the check does not depend on the order in which the adapter
        // returns its containers.
        Assert.Equal(new[] { "ax1", "ax2" }, controlUnit.GetAxisPropertyContainers().Select(c => c.ItemId).Order());
    }

    /// <summary>
    /// 179's motor status rule reports a motor whose selected converter does not fit as an error of
    /// that check once the motor validation has stored its state.
    /// </summary>
    [Fact]
    public void MotorStatusRule_ReportsTheSelectedConverterError_OfAValidatedMotor()
    {
        const string motorId = "m1";
        var storage = new MemoryStorage();
        var device = Fake<IReadOnlyDevice>.Of((name, _) => name == "get_Id" ? motorId : null);
        var graph = Fake<IReadOnlyGraph>.Of((name, args) => name == "GetDevice" && (string)args[0] == motorId ? device : null);
        // A failed selected-converter status and a finished motor validation, both stored against
        // the motor device.
        var changes = new[]
        {
            PersistentStorageChange.SetValue(device, "DimensioningStatusSelectedFreqConv", (int)ValidationState.Failed),
            PersistentStorageChange.SetValue(device, "ValMotor_VS", (int)ValidationState.Done),
        };
        // The changes are written to storage first, so the storage already holds both values when
        // the rule reads it.
        storage.MakeBatchChanges(changes);
        var results = new List<(string Id, Guid Rule, CalculationResult Result)>();
        // Captures each UpdateResult call as object id, rule id and result, taken from its first
        // three arguments.
        var status = Fake<IStatusCalculationService>.Of((name, args) =>
        {
            if (name == "UpdateResult")
                results.Add(((string)args[0], (Guid)args[1], (CalculationResult)args[2]));
            return null;
        });

        // Picks the one motor status rule among the provider's storage-triggered rules; Single
        // fails if there are none or several.
        var rule = new MotorRuleProvider(null).StorageTriggeredRules.OfType<MotorStatusValidationRule>().Single();
        // When has to accept these changes before Then is called with the same changes.
        Assert.True(rule.When(changes));
        rule.Then(status, storage, graph, changes);

        // Exactly one result is expected, for the motor and this rule's id.
        var (id, ruleId, result) = Assert.Single(results);
        Assert.Equal((motorId, rule.RuleId), (id, ruleId));
        Assert.Equal(CalculationResultType.Error, result.ResultType);
        Assert.Equal("ID_ValidationSelectedFreqConv", result.NameTextId);
    }

    /// <summary>
    /// 116's suitability controller of a control unit lists the result that the CE validation
    /// stored through 115's adapter: its utilization, and an unsupported terminal module as an error.
    /// </summary>
    [Fact]
    public void SuitabilityController_ListsTheStoredTerminalModuleError_OfTheControlUnit()
    {
        var storage = new MemoryStorage();
        var controlUnit = CreateControlUnit(storage);
        // Stores, through the adapter and into the same storage the controller reads, a result
        // with a terminal module flagged invalid and a utilization of 42.5.
        controlUnit.SaveValidationResult(new AssignmentValidationData(),
            new TerminalModuleValidationData { Flags = new TerminalModuleValidationFlags { InvalidTerminalModuleError = true }, Values = new TerminalModuleValidationValues() },
            new CoupledDrivesValidationData(), 42.5, false, null);
        var globalization = Fake<Shared.Common.Infrastructure.Globalization.ISizerGlobalization>.Of((name, _) => name == "GetCurrentCulture" ? System.Globalization.CultureInfo.InvariantCulture : null);
        var controller = new Desktop.CE.UI.Backend.ControlUnitControllers.ControlUnitSuitabilityController(Fake<IChangeObserver>.Of(), controlUnit,
            new Shared.Common.UI.Backend.Suitability.SuitabilityDetailFactory(), globalization, Fake<Shared.Common.DomainModel.Commons.IFeatureToggleState>.Of());

        var details = controller.SuitabiltyCollection;

        // Utilization comes first and is formatted with the invariant culture, so 42.5 reads as
        // "42.5" with a decimal point.
        Assert.Equal(("ID_CU_Suitability_Utilization", "42.5"), (details[0].DescriptionTextId, details[0].ActualValue));
        // The terminal module detail must appear exactly once and carry Error status because of
        // the invalid terminal module flag.
        var terminalModules = Assert.Single(details, d => d.DescriptionTextId == "ID_CU_Suitability_SupportedTerminalModules");
        Assert.Equal(Shared.Common.UI.Backend.Suitability.DetailStatus.Error, terminalModules.Status);
    }
}
