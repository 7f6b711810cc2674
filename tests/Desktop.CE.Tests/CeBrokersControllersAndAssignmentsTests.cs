/*
 * Gathers unit tests for control-electronics brokers, UI backend controllers and assignment value
 * types, each built over fakes whose handlers answer calls by member name and return null for
 * anything they do not match. The tests cover a frequency limit broker skipping axes the project
 * cannot resolve, cross control unit registrations across DC links, a graph change-set observer,
 * the CPU assignment of a properties controller, function module lookups after an axis type
 * change, and equality of assignment records. The tests share no state; the Containers helper is
 * the only member they all can use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Cyravex.Plugin;
using Desktop.CE.Infrastructure.Broker.AxisFrequencyLimitValidation;
using Desktop.CE.Infrastructure.Broker.CrossControlUnitValidation;
using Desktop.CE.PlugIn.Types.ControlElectronics;
using Desktop.CE.PlugIn.Types.ControlUnit;
using Desktop.CE.UI.Backend.ControlElectronicsControllers;
using Desktop.CE.UI.Backend.ControlUnitControllers;
using Desktop.CE.UI.Backend.Models;
using Desktop.Common.Infrastructure.Commons.Observer;
using Shared.CE.DomainModel;
using Shared.CE.DomainModel.Assignment;
using Shared.CE.DomainServices.Assignment;
using Shared.CE.Infrastructure.Adapter.Interfaces;
using Shared.CE.Infrastructure.Factories;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Globalization;
using Shared.Converter.DomainModel.FrequencyConverter;
using Shared.Converter.Infrastructure.Adapter.Interfaces.LineModule;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.Services.Tests;
using Xunit;
using AxisType = Shared.Common.DomainModel.Commons.Enums.AxisType;
using CeFunctionModule = Shared.Common.DomainModel.Commons.Enums.FunctionModule;

namespace Desktop.CE.Tests;

public class CeBrokersControllersAndAssignmentsTests
{
    /// <summary>
    /// Builds one axis property container per id, in the given order and with only ItemId set; for
    /// "gone" and "ax1" it yields two containers.
    /// </summary>
    private static AxisPropertyContainer[] Containers(params string[] axisIds) => axisIds.Select(id => new AxisPropertyContainer { ItemId = id }).ToArray();

    [Fact]
    public void AxisFrequencyLimitBroker_SkipsAnAxisOfTheControlUnit_ThatTheProjectCannotResolve()
    {
        // The control unit lists "gone" before "ax1", so the broker has to pass over an
        // unresolvable entry and still reach the next one.
        var controlUnit = Fake<IControlUnitAdapter>.Of((name, _) => name == "GetAxisPropertyContainers" ? Containers("gone", "ax1") : null);
        var axis = Fake<Shared.Axis.Infrastructure.Adapter.Interfaces.IAxis>.Of((name, _) => name == "get_Id" ? "ax1" : null);
        // GetAxis resolves only "ax1"; for "gone" it answers null, which is the entry the broker
        // must drop.
        var project = Fake<IReadOnlyProject>.Of((name, args) => name switch
        {
            "GetAxis" => (string)args[0] == "ax1" ? axis : null,
            "get_ControlElectronics" => Fake<IControlElectronicsAdapter>.Of(),
            _ => null
        });
        var broker = new AxisFrequencyLimitValidationBrokerStrategy(Fake<IChangeObserver>.Of(), project, null, Fake<Shared.CE.Infrastructure.Factories.Interfaces.IMotorDataForControlUnitFactory>.Of(),
            controlUnit, Fake<Shared.CE.Infrastructure.Interfaces.IConverterForControlUnitFactory>.Of());

        var input = broker.GetInputData();

        // Only the resolvable container survives, so the input "gone", "ax1" turns into just
        // "ax1".
        Assert.Equal(new[] { "ax1" }, input.AxisContainers.Select(c => c.ItemId));
    }

    [Fact]
    public void CrossControlUnitBroker_WatchesTheLineModulesOfDcLinks_AfterADcLinkWithoutLineModule()
    {
        var registered = new List<string>();
        // Records the second argument of every Register call, read as a string id, in call order;
        // every call answers null.
        var observer = Fake<IChangeObserver>.Of((name, args) =>
        {
            if (name == "Register") registered.Add((string)args[1]);
            return null;
        });
        // Local factory for a read-only DC link whose GetLineModules yields one line module fake
        // per id; with no ids it yields an empty array.
        IReadOnlyDCLink DcLink(params string[] lineModuleIds) => Fake<IReadOnlyDCLink>.Of((name, _) => name == "GetLineModules"
            ? lineModuleIds.Select(id => Fake<ILineModule>.Of((n, _) => n == "get_Id" ? id : null)).ToArray()
            : null);
        // The first DC link has no line modules and the second has "lm-2", so registration has to
        // carry on past the empty one.
        var project = Fake<IReadOnlyProject>.Of((name, _) => name switch
        {
            "GetProjectGroupId" => "project",
            "GetDCLinksInProject" => new[] { DcLink(), DcLink("lm-2") },
            _ => null
        });

        new ValidateCrossControlUnitBrokerStrategy(project, observer, null, null, null).RegisterForEvents();

        // The project group id is registered first, then the line module of the second DC link;
        // the empty DC link adds nothing.
        Assert.Equal(new[] { "project", "lm-2" }, registered);
    }

    [Fact]
    public void ControlElectronicsGroupObserver_ReportsTheGroup_WhenAnotherCreatedConnectionComesFromAControlUnitWithoutGroup()
    {
        // Builds a created connection of the control-unit-to-axis type whose source is a control
        // unit device in the given group, which may be null.
        ILogicalConnection Connection(IReadOnlyGroup group) => Fake<ILogicalConnection>.Of((name, _) => name switch
        {
            "get_ConnectionTypeId" => LogicalConnectionGuids.ControlUnitAxisConnection,
            "get_Source" => Fake<IReadOnlyDevice>.Of((n, _) => n switch
            {
                "get_DeviceType" => ControlUnitDeviceType.GetInstance(),
                "GetGroup" => group,
                _ => null
            }),
            _ => null
        });
        var group = Fake<IReadOnlyGroup>.Of((name, _) => name == "get_Id" ? "ce-1" : null);
        // GraphChangeSet has exactly one non-public instance constructor here; Single throws if
        // there are none or several.
        var constructor = typeof(GraphChangeSet).GetConstructors(BindingFlags.Instance | BindingFlags.NonPublic).Single();
        // Fills the constructor by parameter: the reason becomes Change, createdConnections gets
        // the group-less connection followed by the grouped one, and every other parameter gets an
        // empty array of its first generic argument, so those parameters must be generic
        // collection types.
        var changeSet = (GraphChangeSet)constructor.Invoke(constructor.GetParameters().Select(p =>
            p.ParameterType == typeof(GraphChangeReason) ? GraphChangeReason.Change
            : p.Name == "createdConnections" ? new[] { Connection(null), Connection(group) }
            : (object)Array.CreateInstance(p.ParameterType.GetGenericArguments()[0], 0)).ToArray());

        var notifications = new ControlElectronicsGroupChangeSetObserver().CheckGraphChanges(changeSet);

        // Only the connection whose control unit has a group leads to a notification, and it
        // carries that group's id "ce-1".
        Assert.Equal("ce-1", Assert.Single(notifications).ObjectId);
    }

    [Fact]
    public void CePropertiesController_DoesNotAssignTheNotAssignedEntry_WhenTheControlUnitHasNoConfig()
    {
        var assigned = new List<MotionControlInfo>();
        // Default control unit data handed out by the control electronics adapter; the test uses
        // it as a unit that has no configuration.
        var cuWithoutConfig = new ControlUnitData(7, "6SL0000-0CU00-0AA0", "", 1, "CU", null, null, 0, 6, null, null, null, 0, 0, 0, 0, 0, 0, 0, "CU",
            0, 0, 1, false, 6, 6, 6, 0, 0, Shared.Common.DomainModel.Commons.Enums.ControlUnitType.CU3x0, default);
        var controlElectronics = Fake<IControlElectronicsAdapter>.Of((name, args) =>
        {
            // Collects the MotionControlInfo passed as second argument to every AssignCpu call, so
            // an empty list at the end means nothing was assigned.
            if (name == "AssignCpu") assigned.Add((MotionControlInfo)args[1]);
            return name switch
            {
                "GetDefaultControlUnitData" => cuWithoutConfig,
                "GetControlElectronicsGroups" => Array.Empty<IControlElectronicsGroup>(),
                _ => null
            };
        });
        // The project has no motion controllers and the group below has no control units.
        var project = Fake<IProject>.Of((name, _) => name switch
        {
            "GetMotionControllers" => new List<MotionControlInfo>(),
            "get_ControlElectronics" => controlElectronics,
            _ => null
        });
        var globalization = Fake<ISizerGlobalization>.Of((name, _) => name == "GetCurrentCulture" ? System.Globalization.CultureInfo.InvariantCulture : null);
        var group = Fake<IControlElectronicsGroup>.Of((name, _) => name == "GetControlUnits" ? Array.Empty<IReadOnlyDevice>() : null);
        var controller = new CePropertiesController(Fake<IChangeObserver>.Of(), project, group, globalization,
            null, null, null, null, null);

        // AssignCpu is called with null, and the adapter must then receive no AssignCpu call at
        // all.
        controller.AssignCpu(null);

        Assert.Empty(assigned);
    }

    [Fact]
    public void AxisPropertiesController_FiltersTheFunctionModules_ForTheAxisTypeSetAfterInitialize()
    {
        // Captured by the axis fake's GetAxisType handler, so reassigning it later changes what
        // the axis reports without building a new fake.
        var axisType = AxisType.PlcS71500SpeedAxis;
        var axis = Fake<Shared.Axis.Infrastructure.Adapter.Interfaces.IAxis>.Of((name, _) => name switch
        {
            "get_Id" => "axis1",
            "GetAxisType" => axisType,
            "GetPortfolioSettings" => Fake<Shared.Axis.Infrastructure.Adapter.Interfaces.IPortfolioSettings>.Of(),
            "GetSupportedControlModes" => Array.Empty<Shared.Common.DomainModel.Commons.Enums.ControlMode>(),
            "GetControlModesValidationResult" => new Shared.Common.DomainModel.Commons.Validation.ControlModeValidation.ControlModeValidationInfo(),
            _ => null
        });
        var controlElectronics = Fake<IControlElectronicsAdapter>.Of((name, _) => name switch
        {
            "GetControlElectronics" => Fake<IControlElectronicsGroup>.Of((n, _) => n == "get_Id" ? "ce1" : null),
            "GetSupportedAxisTypes" => Array.Empty<AxisType>(),
            _ => null
        });
        var project = Fake<IProject>.Of((name, _) => name switch
        {
            "GetAxis" => axis,
            "get_ControlElectronics" => controlElectronics,
            _ => null
        });
        var requestedTypes = new List<AxisType?>();
        // Records the axis type argument of every GetFunctionModules call, so the most recent
        // request can be inspected afterwards.
        var controlUnit = Fake<IControlUnitAdapter>.Of((name, args) =>
        {
            if (name == "GetFunctionModules") requestedTypes.Add((AxisType?)args[0]);
            return name switch
            {
                "get_Id" => "cu1",
                "get_ParentId" => "ce1",
                "GetAxisProperties" => new AxisPropertyContainer(),
                "GetFunctionModules" => new List<CeFunctionModule>(),
                _ => null
            };
        });
        var controller = new AxisPropertiesController(Fake<IChangeObserver>.Of(), controlUnit, project, "axis1",
            Enumerable.Empty<CeFunctionModule>(), null, null, null, new FunctionModuleContainerFactory(project, null));
        // Initialize runs while the axis still reports the PLC speed axis type.
        controller.Initialize();

        // Switching the captured type and then sending an empty notification set makes the
        // controller read the axis again; the last GetFunctionModules request must carry the new
        // type rather than the one seen in Initialize.
        axisType = AxisType.NcInterpolationAxis;
        controller.Notify(new HashSet<OccurredNotifications>());

        Assert.Equal(AxisType.NcInterpolationAxis, requestedTypes[^1]);
    }

    [Fact]
    public void DmmAssignmentInfoComparer_FindsAnAssignmentEqualToItself()
    {
        // The same instance is passed on both sides, so the comparer is checked for reflexivity.
        var info = new ControlUnitAxisAssignmentInfo { AssignedItemId = "ax1", ConnectedAxisId = "ax2" };

        Assert.True(new DmmAssignmentInfoComparer().Equals(info, info));
    }

    [Fact]
    public void DriveObjectArrangements_WithEqualContents_AreEqual()
    {
        // Every call builds a new arrangement with new but equal collections, so the == comparison
        // has to go by contents rather than by reference.
        DriveObjectArrangement Arrangement() => new()
        {
            LineModules = [], Axes = [new ControlUnitAxisAssignmentInfo { AssignedItemId = "ax1" }], DmmGroups = [], CombiInternal = [], CombiExpansion = []
        };

        Assert.True(Arrangement() == Arrangement());
    }
}
