/*
 * Builds function module containers for an axis from its control mode, reusing the modules of an
 * existing container where present and filling the rest with defaults. Create picks a per-mode
 * builder: servo gets all five modules, the vector modes drop the setpoint channel, and V_f drops
 * both the setpoint channel and the basic positioner. The CreateFromCurrent overloads first find
 * the function modules the control unit allows for the axis, then build through Create and clear
 * each module absent from that list. CreateAvailable forwards to FunctionModuleAvailableItems.
 */
using Shared.Axis.Infrastructure.Factories;
using Shared.CE.DomainModel;
using Shared.CE.DomainModel.Enums;
using Shared.CE.DomainModel.FunctionModules;
using Shared.CE.Infrastructure.Interfaces;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using FunctionModule = Shared.Common.DomainModel.Commons.Enums.FunctionModule;


namespace Shared.CE.Infrastructure.Factories;

public sealed class FunctionModuleContainerFactory : IFunctionModuleContainerFactory
{
    private readonly IReadOnlyProject _project;
    private readonly IAxisDataForCuFactory _axisDataForCuFactory;

    public FunctionModuleContainerFactory(
        IReadOnlyProject project,
        IAxisDataForCuFactory axisDataForCuFactory)
    {
        _project = project;
        _axisDataForCuFactory = axisDataForCuFactory;
    }

    /// <summary>
    /// Any control mode other than Servo, Vector, Vector_FW64 and V_f throws
    /// InvalidOperationException without a message, so a new mode needs its own arm here.
    /// </summary>
    public FunctionModuleContainer Create(ControlMode controlMode, FunctionModuleContainer? current = null)
        => controlMode switch
        {
            ControlMode.Servo => CreateForServo(current),

            ControlMode.Vector or
                ControlMode.Vector_FW64 => CreateForVector(current),

            ControlMode.V_f => CreateForUf(current),

            _ => throw new InvalidOperationException()
        };

    /// <summary>
    /// Throws InvalidOperationException when the control unit or the axis data cannot be found; the
    /// allowed modules depend on the axis type and the CNC software string, and the control mode
    /// comes from the axis data, not from current.
    /// </summary>
    public FunctionModuleContainer CreateFromCurrent(string controlUnitId, string axisId, string cncSoftware, FunctionModuleContainer current)
    {
        var controlUnit = _project.ControlElectronics.GetControlUnit(controlUnitId);
        if (controlUnit is null)
        {
            throw new InvalidOperationException($"Could not get control unit: {controlUnitId}");
        }
        var axisData = _axisDataForCuFactory.GetAxisDataForControlUnit(axisId)
            ?? throw new InvalidOperationException($"Could not get data for axis: {axisId}");
        var functionModules = controlUnit.GetFunctionModules(axisData.AxisType, cncSoftware);

        return CreateFromCurrent(axisData.ControlMode, functionModules, current);
    }

    /// <summary>
    /// A null list skips pruning, so the container keeps every module Create gave it, while an
    /// empty list clears all five. Example: Vector mode with [EBC, TC]: Create already leaves the
    /// setpoint channel null, then extended messages and basic positioner are cleared, leaving only
    /// extended brake control and technology controller.
    /// </summary>
    public FunctionModuleContainer CreateFromCurrent(
        ControlMode controlMode,
        IList<FunctionModule>? functionModules,
        FunctionModuleContainer current)
    {
        var container = Create(controlMode, current);

        if (functionModules is not null)
        {
            if (!functionModules.Contains(FunctionModule.SC))
            {
                container.SetpointChanel = null;
            }

            if (!functionModules.Contains(FunctionModule.EBC))
            {
                container.ExtendedBrakeControl = null;
            }

            if (!functionModules.Contains(FunctionModule.TC))
            {
                container.TechnologyController = null;
            }

            if (!functionModules.Contains(FunctionModule.EMM))
            {
                container.ExtendedMessages = null;
            }

            if (!functionModules.Contains(FunctionModule.BP))
            {
                container.BasicPositioner = null;
            }
        }

        return container;
    }

    /// <summary>
    /// Each module present in current is carried over through its Clone(); a missing one gets a
    /// default: setpoint channel Medium, extended brake control High, technology controller and
    /// extended messages Low, and a basic positioner with Sampling.FourMs and position control
    /// Sampling.OneMs.
    /// </summary>
    private FunctionModuleContainer CreateForServo(FunctionModuleContainer? current)
    {
        var setpointChanel = current?.SetpointChanel?.Clone()
                             ?? new PerformanceModule
                             {
                                 Performance = FunctionModulePerformance.Medium
                             };

        var extendedBrakeControl = current?.ExtendedBrakeControl?.Clone()
                                   ?? new PerformanceModule
                                   {
                                       Performance = FunctionModulePerformance.High
                                   };

        var technologyController = current?.TechnologyController?.Clone()
                                   ?? new PerformanceModule
                                   {
                                       Performance = FunctionModulePerformance.Low
                                   };

        var extendedMessages = current?.ExtendedMessages?.Clone()
                               ?? new PerformanceModule
                               {
                                   Performance = FunctionModulePerformance.Low
                               };

        var basicPositioner = current?.BasicPositioner?.Clone()
                              ?? new SamplingModule
                              {
                                  BasicPositioner = Sampling.FourMs,
                                  PositionControl = Sampling.OneMs
                              };

        // Constructor arguments are positional in the order setpoint channel, extended brake
        // control, technology controller, extended messages, basic positioner; the other builders
        // pass null in the first or last slot to leave those modules out.
        return new FunctionModuleContainer(
            setpointChanel,
            extendedBrakeControl,
            technologyController,
            extendedMessages,
            basicPositioner);
    }

    /// <summary>
    /// Uses the servo defaults for the four modules it keeps; the setpoint channel is null even
    /// when current has one.
    /// </summary>
    private FunctionModuleContainer CreateForVector(FunctionModuleContainer? current)
    {
        var extendedBrakeControl = current?.ExtendedBrakeControl?.Clone()
                                   ?? new PerformanceModule
                                   {
                                       Performance = FunctionModulePerformance.High
                                   };

        var technologyController = current?.TechnologyController?.Clone()
                                   ?? new PerformanceModule
                                   {
                                       Performance = FunctionModulePerformance.Low
                                   };

        var extendedMessages = current?.ExtendedMessages?.Clone()
                               ?? new PerformanceModule
                               {
                                   Performance = FunctionModulePerformance.Low
                               };

        var basicPositioner = current?.BasicPositioner?.Clone()
                              ?? new SamplingModule
                              {
                                  BasicPositioner = Sampling.FourMs,
                                  PositionControl = Sampling.OneMs
                              };

        return new FunctionModuleContainer(
            null,
            extendedBrakeControl,
            technologyController,
            extendedMessages,
            basicPositioner);
    }

    /// <summary>
    /// Keeps only brake control, technology controller and messages; setpoint channel and basic
    /// positioner are null whatever current holds.
    /// </summary>
    private FunctionModuleContainer CreateForUf(FunctionModuleContainer? current)
    {
        var extendedBrakeControl = current?.ExtendedBrakeControl?.Clone()
                                   ?? new PerformanceModule
                                   {
                                       Performance = FunctionModulePerformance.High
                                   };

        var technologyController = current?.TechnologyController?.Clone()
                                   ?? new PerformanceModule
                                   {
                                       Performance = FunctionModulePerformance.Low
                                   };

        var extendedMessages = current?.ExtendedMessages?.Clone()
                               ?? new PerformanceModule
                               {
                                   Performance = FunctionModulePerformance.Low
                               };

        return new FunctionModuleContainer(
            null,
            extendedBrakeControl,
            technologyController,
            extendedMessages, null
        );
    }

    /// <summary>
    /// The result depends only on the control mode and the two sampling values passed in; neither
    /// the project nor the axis data factory is consulted.
    /// </summary>
    public FunctionModuleAvailableItems? CreateAvailable(
        ControlMode controlMode,
        Sampling? basicPositioner,
        Sampling? positionControl)
    {
        return FunctionModuleAvailableItems.CreateFunctionModuleAvailableItems(
            controlMode, basicPositioner, positionControl);
    }
}
