/*
 * Builds the choices a user may pick for each function module, given the control mode and the
 * current sampling selections. The public factory dispatches by control mode to one of three
 * builders. Each builder fills only the arrays that apply to that mode and leaves the rest null.
 * The two sampling lists limit each other: the choices for one depend on the value already chosen
 * for the other.
 */
using System;
using Shared.CE.DomainModel.Enums;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.CE.DomainModel.FunctionModules;

public class FunctionModuleAvailableItems
{
    public FunctionModulePerformance[] SetpointChanelPerformances { get; private set; }

    public FunctionModulePerformance[] ExtendedBrakeControlPerformances { get; private set; }

    public FunctionModulePerformance[] TechnologyControllerPerformances { get; private set; }

    public FunctionModulePerformance[] ExtendedMessagesPerformances { get; private set; }

    public Sampling[] AvailableBasicPositionerSamplings { get; private set; }

    public Sampling[] AvailablePositionControlSamplings { get; private set; }

    /// <summary>
    /// Vector and Vector_FW64 share one builder. Any other unlisted mode throws
    /// InvalidOperationException, so adding a ControlMode value requires a new case here.
    /// </summary>
    public static FunctionModuleAvailableItems CreateFunctionModuleAvailableItems(ControlMode controlMode, Sampling? basicPositioner, Sampling? positionControl)
    {
        return controlMode switch
        {
            ControlMode.Servo => CreateForServo(basicPositioner, positionControl),
            ControlMode.Vector => CreateForVector(basicPositioner, positionControl),
            ControlMode.V_f => CreateForUf(),
            ControlMode.Vector_FW64 => CreateForVector(basicPositioner, positionControl),
            _ => throw new InvalidOperationException()
        };
    }

    /// <summary>
    /// V/f builds no setpoint channel and no sampling arrays, and the parameters are ignored.
    /// Callers must therefore expect null in SetpointChanelPerformances,
    /// AvailableBasicPositionerSamplings and AvailablePositionControlSamplings.
    /// </summary>
    private static FunctionModuleAvailableItems CreateForUf()
    {
        FunctionModuleAvailableItems item = new FunctionModuleAvailableItems();
        item.ExtendedBrakeControlPerformances = new FunctionModulePerformance[1] { FunctionModulePerformance.High };
        item.TechnologyControllerPerformances = new FunctionModulePerformance[2]
        {
            FunctionModulePerformance.High,
            FunctionModulePerformance.Low
        };
        item.ExtendedMessagesPerformances = new FunctionModulePerformance[1] { FunctionModulePerformance.Low };
        return item;
    }

    /// <summary>
    /// Has the same performance sets as V/f, with the two sampling lists added.
    /// SetpointChanelPerformances stays null.
    /// </summary>
    private static FunctionModuleAvailableItems CreateForVector(Sampling? basicPositioner, Sampling? positionControl)
    {
        FunctionModuleAvailableItems item = new FunctionModuleAvailableItems();
        item.ExtendedBrakeControlPerformances = new FunctionModulePerformance[1] { FunctionModulePerformance.High };
        item.TechnologyControllerPerformances = new FunctionModulePerformance[2]
        {
            FunctionModulePerformance.High,
            FunctionModulePerformance.Low
        };
        item.ExtendedMessagesPerformances = new FunctionModulePerformance[1] { FunctionModulePerformance.Low };
        item.AvailableBasicPositionerSamplings = CreateAvailableBasicPositioners(positionControl);
        item.AvailablePositionControlSamplings = CreateAvailablePositionControls(basicPositioner);
        return item;
    }

    /// <summary>
    /// Servo is the only mode that offers a setpoint channel (High, Medium), and the only one that
    /// adds Medium to the technology controller choices.
    /// </summary>
    private static FunctionModuleAvailableItems CreateForServo(Sampling? basicPositioner, Sampling? positionControl)
    {
        FunctionModuleAvailableItems item = new FunctionModuleAvailableItems();
        item.SetpointChanelPerformances = new FunctionModulePerformance[2]
        {
            FunctionModulePerformance.High,
            FunctionModulePerformance.Medium
        };
        item.ExtendedBrakeControlPerformances = new FunctionModulePerformance[1] { FunctionModulePerformance.High };
        item.TechnologyControllerPerformances = new FunctionModulePerformance[3]
        {
            FunctionModulePerformance.High,
            FunctionModulePerformance.Medium,
            FunctionModulePerformance.Low
        };
        item.ExtendedMessagesPerformances = new FunctionModulePerformance[1] { FunctionModulePerformance.Low };
        item.AvailableBasicPositionerSamplings = CreateAvailableBasicPositioners(positionControl);
        item.AvailablePositionControlSamplings = CreateAvailablePositionControls(basicPositioner);
        return item;
    }

    /// <summary>
    /// Example: a basic positioner at TwoMs gives {OneMs, TwoMs}. Any other value, null included,
    /// also allows FourMs.
    /// </summary>
    private static Sampling[] CreateAvailablePositionControls(Sampling? basicPositioner)
    {
        if (basicPositioner == Sampling.TwoMs)
        {
            return new Sampling[2]
            {
                Sampling.OneMs,
                Sampling.TwoMs
            };
        }
        return new Sampling[3]
        {
            Sampling.OneMs,
            Sampling.TwoMs,
            Sampling.FourMs
        };
    }

    /// <summary>
    /// Depends on the chosen position control, not on the basic positioner. A position control at
    /// FourMs drops TwoMs and gives {FourMs, EightMs}. Anything else, null included, gives all
    /// three.
    /// </summary>
    private static Sampling[] CreateAvailableBasicPositioners(Sampling? positionControl)
    {
        if (positionControl == Sampling.FourMs)
        {
            return new Sampling[2]
            {
                Sampling.FourMs,
                Sampling.EightMs
            };
        }
        return new Sampling[3]
        {
            Sampling.TwoMs,
            Sampling.FourMs,
            Sampling.EightMs
        };
    }
}
