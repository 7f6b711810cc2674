/*
 * Runs four validation paths and one storage rule against fakes that record what gets written
 * back. Each broker builds its input from the project, hands it to a real validation service job
 * and writes the state and result back through adapter fakes. Services resume on the thread that
 * called them. Each broker test therefore installs a PumpContext on the test thread before
 * creating the broker, calls Initialize, and pumps posted continuations until a Done or Failed
 * state is recorded. The rule test needs no pumping, since its When and Then run directly on the
 * given changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Cyravex.Plugin;
using Desktop.CE.Infrastructure.Broker.ValidationBroker;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Converter.Infrastructure.Broker.FrequencyConverter.ValidateFreqConv;
using Desktop.DCLink.Infrastructure.Broker.ValidateDCLinkBroker;
using Desktop.DCLink.Infrastructure.Factories;
using Desktop.DQ.Infrastructure.Rules;
using Desktop.DQ.Infrastructure.Rules.Connection;
using Newtonsoft.Json;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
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
using Shared.CE.Infrastructure.Factories.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Globalization;
using Shared.Converter.ApplicationServices.FrequencyConverter.VS_ValidateFreqConv;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainModel.FrequencyConverter;
using Shared.Converter.DomainServices.Interfaces.Common;
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.Converter.DomainServices.Interfaces.FrequencyConverter;
using Shared.Converter.DomainServices.Interfaces.Internal;
using Shared.Converter.Infrastructure.Adapter.Interfaces.FrequencyConverter;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.DCLink.ApplicationServices.VS_ValidateDCLink;
using Shared.DCLink.DomainModel;
using Shared.DCLink.DomainServices.Interfaces;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Shared.DCLink.Infrastructure.Factories.Interfaces;
using Shared.DQ.DomainModel;
using Shared.DQ.Infrastructure.Adapter.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.Services.Tests;
using Siemens.Sizer.Logging.Interfaces;
using Siemens.Sizer.Significance;
using Xunit;

namespace Desktop.Brokers.Tests;

public class BrokerJobTests
{
    /// <summary>
    /// Shared logging whose GetLogger returns a logger fake that answers nothing.
    /// </summary>
    private static readonly ISizerLogging Logging = Fake<ISizerLogging>.Of((name, _) => name == "GetLogger" ? Fake<ISizerLogger>.Of() : null);

    /// <summary>
    /// The UI thread's part: continuations after a service's await must come back to the thread
    /// that called RequestAsync (ServiceBase checks it), so the test thread pumps them.
    /// </summary>
    private sealed class PumpContext : SynchronizationContext
    {
        /// <summary>
        /// Holds posted callbacks with their state until PumpUntil runs them on the test thread.
        /// </summary>
        private readonly System.Collections.Concurrent.BlockingCollection<(SendOrPostCallback, object)> _queue = new();

        /// <summary>
        /// Only Post is queued; Send keeps the base behaviour of running the callback at once.
        /// </summary>
        public override void Post(SendOrPostCallback d, object state) => _queue.Add((d, state));

        /// <summary>
        /// Runs queued callbacks one at a time, waiting up to 25 ms for each, until done holds or
        /// 10 seconds pass. The final assert then fails the test on timeout, so a broker that never
        /// records a final state fails instead of hanging.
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
    /// The axis id doubles as its name; members not listed return null.
    /// </summary>
    private static IAxis Axis(string id, IPortfolioSettings portfolio) => Fake<IAxis>.Of((name, _) => name switch
    {
        "get_Id" => id,
        "get_Name" => id,
        "GetPortfolioSettings" => portfolio,
        _ => null
    });

    /// <summary>
    /// Runs once with the axis voltages done and once still pending. Only the first case should
    /// reach the validation service.
    /// </summary>
    [Theory]
    [InlineData(ValidationState.Done)]
    [InlineData(ValidationState.Pending)]
    public void DcLinkAssignmentBroker_ValidatesItsDcLinkOnceTheAxisVoltagesAreDone_AndStoresTheErrorOfAnUnselectedConverter(ValidationState axisVoltages)
    {
        // Supplies a divergent supply voltage of 400 and the voltage validation state of the
        // current case.
        var portfolio = Fake<IPortfolioSettings>.Of((name, _) => name switch
        {
            "GetPermanentlyDivergentSupplyVoltage" => new SZDouble(400),
            "GetValidationStateForCalculatedVoltages" => axisVoltages,
            _ => null
        });
        var axis = Axis("ax1", portfolio);
        var stored = new List<object>();
        var states = new List<ValidationState>();
        // Records the result and its detail as consecutive entries, and every state set, in order.
        var dcLink = Fake<IDCLink>.Of((name, args) =>
        {
            switch (name)
            {
                case "get_Id": return "dc1";
                case "get_Name": return "DC link 1";
                case "GetAssignedAxes": return new[] { "ax1" };
                case "GetLineModules": return Array.Empty<Shared.Converter.Infrastructure.Adapter.Interfaces.LineModule.ILineModule>();
                case "SetValidationResult": stored.Add(args[0]); stored.Add(args[1]); return null;
                case "SetValidationState": states.Add((ValidationState)args[0]); return null;
                default: return null;
            }
        });
        var project = Fake<IProject>.Of((name, _) => name switch
        {
            "GetProjectGroupId" => "project",
            "GetDCLinksInProject" => new[] { dcLink },
            "GetAxis" => axis,
            "GetAxisIdsFromScopeOfGroup" => Array.Empty<string>(),
            _ => null
        });
        // The axis' converter is not selected: the product rules reject the assignment.
        var converter = Fake<IConverterDataForDclink>.Of((name, _) => name == "GetConverterDataForProductRuleValidation"
            ? new ConverterDataForProductRuleValidation(false, true, "FSA", null, false, Tuple.Create(0, 0), Tuple.Create(0, 0), 0)
            : null);
        // Counts calls to GetConverterDataUnderProject, made when the broker gathers its input.
        var inputsGathered = 0;
        var converters = Fake<IConverterForDcLinkFactory>.Of((name, _) =>
        {
            if (name != "GetConverterDataUnderProject")
                return null;
            inputsGathered++;
            return new Dictionary<string, IConverterDataForDclink> { ["ax1"] = converter };
        });

        var context = new PumpContext();
        // Must be set before the broker exists so that continuations after RequestAsync are posted
        // here.
        SynchronizationContext.SetSynchronizationContext(context);
        var broker = new ValidateDcLinkAssignmentBroker(Fake<IChangeObserver>.Of(),
            new VS_ValidateDcLinkAssignment(new ServiceInfrastructure(null, Logging)), project, converters,
            Fake<IDimSpecProviderFactory>.Of(), Logging);
        // In the pending case, Initialize records Pending before returning and gathers nothing.
        broker.Initialize();

        if (axisVoltages == ValidationState.Pending)
        {
            // While the axis voltages are still being calculated the DC link waits and is not validated.
            Assert.Equal(ValidationState.Pending, Assert.Single(states));
            Assert.Equal(0, inputsGathered);
            return;
        }

        // Pumps until a final state appears, then checks that the last one is Done.
        context.PumpUntil(() => states.Contains(ValidationState.Done) || states.Contains(ValidationState.Failed));
        Assert.Equal(ValidationState.Done, states.Last());
        Assert.Equal(ValidationResult.Error, stored[0]);
        // stored[1] is the second argument of SetValidationResult, a list of connected axis
        // groups; the single group holds only ax1.
        var group = Assert.Single((List<ConnectedAxes>)stored[1]);
        Assert.Equal("ax1", Assert.Single(group.Axes).Id);
    }

    [Fact]
    public void DriveCliqRule_ReportsSocketTypeMismatch_OfAValidatedConnection()
    {
        const string cu = "cu1";
        // A single validated connection whose only raised flag is the socket type mismatch,
        // serialized as the rule reads it from storage.
        var connections = JsonConvert.SerializeObject(new[]
        {
            new ValidatedDriveCliqConnection(new DriveCliqConnection(), new ConnectionValidationFlags { SocketTypeMismatch = true })
        });
        var storage = Fake<IPersistentStorage>.Of((name, args) =>
        {
            // Any lookup other than TryGetValue for cu1 reports not found.
            if (name != "TryGetValue" || (string)args[0] != cu)
                return false;
            switch ((string)args[1])
            {
                case "TopologyValidationState": args[2] = (int)ValidationState.Done; return true;
                case "DriveCliqConnections": args[2] = connections; return true;
                default: return false;
            }
        });
        var device = Fake<IReadOnlyDevice>.Of((name, _) => name == "get_Id" ? cu : null);
        var graph = Fake<IReadOnlyGraph>.Of((name, args) => name == "GetDevice" && (string)args[0] == cu ? device : null);
        // The topology validation of the control unit has just stored its state.
        var changes = new[] { PersistentStorageChange.SetValue(device, "TopologyValidationState", (int)ValidationState.Done) };
        // Captures each UpdateResult call as target id, rule id and result.
        var results = new List<(string Id, Guid Rule, CalculationResult Result)>();
        var status = Fake<IStatusCalculationService>.Of((name, args) =>
        {
            if (name == "UpdateResult")
                results.Add(((string)args[0], (Guid)args[1], (CalculationResult)args[2]));
            return null;
        });

        // Picks the socket mismatch rule from the provider's storage-triggered rules; Single fails
        // if there are none or several.
        var rule = new DriveCliqRuleProvider(null).StorageTriggeredRules.OfType<SocketTypeMismatchRule>().Single();
        // When must accept the topology state change before Then runs on the same changes.
        Assert.True(rule.When(changes));
        rule.Then(status, storage, graph, changes);

        // Exactly one result is posted, for the control unit under the rule's own id.
        var (id, ruleId, result) = Assert.Single(results);
        Assert.Equal((cu, rule.RuleId), (id, ruleId));
        Assert.Equal(CalculationResultType.Error, result.ResultType);
    }

    [Fact]
    public void FreqConvBroker_ValidatesTheAxisConverter_AndStoresAnErrorForAnUnknownProduct()
    {
        var stored = new List<object>();
        var states = new List<ValidationState>();
        // Records the stored validation result and each state the broker sets on the converter.
        var freqConv = Fake<IFrequencyConverter>.Of((name, args) =>
        {
            switch (name)
            {
                case "get_Id": return "fc1";
                case "GetSelectedBaseTypeOrderNumber": return "6SL0000-0AA00-0AA0";
                case "GetSelectedProductId":
                    return new FreqConvProductId("6SL0000-0AA00-0AA0", 1, "G", "", default, 20, 3, 50, new SZDouble(400));
                case "SetValidationResult": stored.Add(args[0]); return null;
                case "SetValidationState": states.Add((ValidationState)args[0]); return null;
                default: return null;
            }
        });
        var voltage = new ConverterVoltageData(StandardSupplySystem.StdSupplySystem__380V_3AC_50Hz, new SZDouble(400));
        var selection = new FreqConvPortfolioSelectionSettings(default, default, default, default, default, default, default, default,
            null, default, voltage, Array.Empty<int>());
        var portfolio = Fake<IPortfolioSettings>.Of((name, _) => name == "GetFrequencyConverterPortfolioSelectionSettings" ? selection : null);
        var loadDistribution = Fake<ILoadDistributionSettings>.Of();
        // The axis has a selected motor whose validation is Done, and it returns its converter,
        // portfolio and load distribution settings.
        var axis = Fake<IAxis>.Of((name, _) => name switch
        {
            "get_Id" => "ax1",
            "GetMotorId" => "m1",
            "IsMotorSelected" => true,
            "GetValidateMotorValidationState" => ValidationState.Done,
            "GetFrequencyConverter" => freqConv,
            "GetPortfolioSettings" => portfolio,
            "GetLoadDistributionSettings" => loadDistribution,
            _ => null
        });
        var project = Fake<IProject>.Of((name, _) => name switch
        {
            "GetProjectGroupId" => "project",
            "GetAxes" => new[] { axis },
            _ => null
        });
        // The converter data of the catalogue does not know the selected product.
        var freqConvData = Fake<IFreqConvDataFactory>.Of((name, _) => name == "GetFreqConvData" ? Fake<IFreqConvData>.Of() : null);
        // The broker gets the invariant culture from this fake.
        var globalization = Fake<ISizerGlobalization>.Of((name, _) => name == "GetCurrentCulture" ? System.Globalization.CultureInfo.InvariantCulture : null);
        var infrastructure = new ServiceInfrastructure(null, Logging);
        // The service wraps a real job over fakes that answer nothing; the same infrastructure
        // instance serves job and service.
        var service = new VS_ValidateFreqConv(new ValidateFreqConvServiceJob(infrastructure, Fake<IDBAdapterForFreqConv>.Of(), null,
            Fake<IFreqConvValidationChecks>.Of()), infrastructure);

        var context = new PumpContext();
        SynchronizationContext.SetSynchronizationContext(context);
        var broker = new ValidateFreqConvBroker(service, project, Fake<IMotorData4ConverterDimensioningFactory>.Of(), freqConvData,
            Fake<IConfigInputBuilderFactory>.Of(), Fake<IDimensioningSpecificationsFactory>.Of(), globalization, Logging, Fake<IChangeObserver>.Of());
        broker.Initialize();

        context.PumpUntil(() => states.Contains(ValidationState.Done) || states.Contains(ValidationState.Failed));
        Assert.Equal(ValidationState.Done, states.Last());
        // Exactly one result is stored, and its installation check comes out as Error.
        var result = Assert.IsType<ValidateFreqConvResult>(Assert.Single(stored));
        Assert.Equal(ValidationResult.Error, result.DimensioningState.Ok_Installation);
    }

    [Fact]
    public void ControlUnitBroker_ValidatesTwoAssignedAxes_AndFlagsServoMixedWithVector()
    {
        const string cuId = "cu1";
        // One servo axis and one vector axis on the same unit, the mix the assignment check is
        // expected to flag.
        var axes = new[] { ("ax1", ControlMode.Servo), ("ax2", ControlMode.Vector) };
        var saved = new List<object[]>();
        var states = new List<ValidationState>();
        var hubs = Fake<IHubAdapter>.Of((name, _) => name == "GetHubs" ? Array.Empty<DriveCliqHub>() : null);
        var driveCliq = Fake<IDriveCliqAdapter>.Of((name, _) => name == "get_Hub" ? hubs : null);
        var controlUnit = Fake<IControlUnitAdapter>.Of((name, args) =>
        {
            switch (name)
            {
                case "get_Id": return cuId;
                case "get_ParentId": return "group1";
                case "get_DriveCliq": return driveCliq;
                case "GetControlUnitType": return ControlUnitType.Integrated;
                // The adapter lists the same axis ids as the validation data below.
                case "GetAxisPropertyContainers": return axes.Select(a => new Shared.CE.DomainModel.AxisPropertyContainer { ItemId = a.Item1 }).ToArray();
                case "GetLineModulePropertyContainers": return Array.Empty<LineModulePropertyContainer>();
                case "SaveValidationResult": saved.Add(args); return null;
                case "SaveValidationState": states.Add((ValidationState)args[0]); return null;
                default: return null;
            }
        });
        var controlElectronics = Fake<IControlElectronicsAdapter>.Of((name, _) => name == "GetControlUnits" ? new[] { controlUnit } : null);
        // GetAxis returns a new axis fake whose id is whatever id was asked for.
        var project = Fake<IProject>.Of((name, args) => name switch
        {
            "GetProjectGroupId" => "project",
            "get_ControlElectronics" => controlElectronics,
            "GetAxis" => Fake<IAxis>.Of((n, _) => n == "get_Id" ? args[0] : null),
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
        var cpuData = Fake<ICpuValidationDataFactory>.Of((name, _) => name == "Create" ? new CpuValidationData() : null);
        // Returned for any id; its first argument, 7, matches SelectedCuInternalId above.
        var db = Fake<IDBAdapterForControlElectronics>.Of((name, _) => name == "GetControlUnitDataById"
            ? new ControlUnitData(7, "6SL0000-0CU00-0AA0", "", 1, "CU", null, null, 0, 6, null, null, null, 0, 0, 0, 0, 0, 0, 0, "CU",
                0, 0, 1, false, 6, 6, 6, 0, 0, ControlUnitType.Integrated, default)
            : null);
        var infrastructure = new ServiceInfrastructure(null, Logging);
        var service = new VS_ControlUnitValidation(new ControlUnitValidationServiceJob(infrastructure, null, db,
            Fake<ITerminalModuleProvider>.Of(), Fake<Shared.Common.DomainModel.Commons.IFeatureToggleState>.Of()), infrastructure);

        var context = new PumpContext();
        SynchronizationContext.SetSynchronizationContext(context);
        // The broker takes the validation data from the two factories and hands it to the service.
        var broker = new ValidateControlUnitBroker(Fake<IChangeObserver>.Of(), project, cuData, cpuData, service, Logging);
        broker.Initialize();

        context.PumpUntil(() => states.Contains(ValidationState.Done) || states.Contains(ValidationState.Failed));
        Assert.Equal(ValidationState.Done, states.Last());
        // The first argument of the single save is the assignment data, whose flags carry the
        // servo and vector conflict.
        var assignment = Assert.IsType<AssignmentValidationData>(Assert.Single(saved)[0]);
        Assert.True(assignment.Flags.VectorXORServoError);
    }
}
