/*
 * A phase of a movement that holds its own load definition parameters and turns them into time
 * functions in its inherited PhysicalDynamics. On construction, each load parameter of the profile
 * gets value 0, constant gain and a constant-zero function. Parameters change through
 * SetDefinitionParameter or ApplyLoadParameters, and the latter also triggers the movement's
 * calculation cycle. RebuildDynamics then binds a constant or linear function per parameter over a
 * given time range. BindMotionDynamics binds the movement's own functions for the motion
 * physicals.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Data;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Tools;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Functions.Base;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Physics.Dynamics;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Profiler.Contracts;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Physics.Contracts;

namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Profiler.Core.Elements.Base
{
public class Phase : TimedElement, IPhase
{
    public Movement Movement => this.ParentElement;
    public Profile Profile => this.ParentElement.Profile;

    internal Movement ParentElement { get; private set; }
    ParameterBag defParams = new ParameterBag();

    /// <summary>
    /// ParentElement is assigned first because ApplyDefaultLoad reads Profile through it. Dynamics
    /// already exists from the base constructor.
    /// </summary>
    public Phase(Movement movement)
    {
        this.ParentElement = movement;
        ApplyDefaultLoad();
        this.IsValid = true;
    }

    public ParameterBag DefinitionParameter => this.defParams;

    /// <summary>
    /// Unlike SetDefinitionParameter alone, this also recalculates the whole parent movement.
    /// </summary>
    public void ApplyLoadParameters(ParameterBag parameters)
    {
        this.ApplyDefinitionParameterForLoad(parameters);
        this.Movement.DoCalculationCycle();
    }

    public void SetDefinitionParameter(ParameterBag.ParameterItem parameter)
    {
        this.defParams.Merge(parameter);
        FirePropertyChanged(parameter.Parameter.ToString());
    }

    void ApplyDefaultLoad()
    {
        foreach (var item in Profile.AvailablePhysicalParameterForLoad)
        {
            var p = new ParameterBag.ParameterItem()
            {
                Parameter = item,
                PreciseValue = 0.0,
                ValueGain = ValueGain.Constant
            };

            this.defParams.Add(p);

            this.Dynamics.Bind(item.ToPhysical(this.Profile.TypeOfApplication),
                               (SteadyFunction)new Math.Functions.Polynomials.ConstantFunction(0.0));
        }
    }

    /// <summary>
    /// applies the movement parameter for the specified movement for the load part
    /// </summary>
    internal void ApplyDefinitionParameterForLoad(ParameterBag parameters)
    {

        parameters.CheckForNullValue("movementParameter");

        foreach (var param in parameters)
        {
            this.SetDefinitionParameter(param);
        }
    }

    /// <summary>
    /// Linear gain needs the value at the end of the previous part, stored in previousValues under
    /// the parameter's physical; otherwise the dictionary lookup throws. Constant gain ignores
    /// previousValues. For example, range [2, 5], previous value 10 and current value 40 give a
    /// line from (2, 10) to (5, 40). Afterwards RefreshTime copies the resulting time range into
    /// StartTime, EndTime and DeltaTime.
    /// </summary>
    internal void RebuildDynamics(ValueRange timeRange, IDictionary<Physical, double> previousValues)
    {

        Dynamics.TimeRange = timeRange;

        foreach (var param in DefinitionParameter)
        {
            var physical = param.Parameter.ToPhysical(this.Profile.TypeOfApplication);
            var currentValue = param.PreciseValue;
            var curveType = param.ValueGain;
            switch (curveType)
            {
                case ValueGain.Constant:
                    Dynamics.Bind(physical,
                                  CreateConstantFunction(timeRange, currentValue));
                    break;
                case ValueGain.Linear:
                    Dynamics.Bind(physical,
                                  CreateLinearFunction(timeRange, previousValues[physical], currentValue));
                    break;
                default:
                    // Parameters bound earlier in the loop stay bound when this throws, and
                    // RefreshTime is not reached.
                    throw new ArgumentOutOfRangeException("movementParameter", "movementParameter: curvetype defined is out of range");
            }
        }
        RefreshTime();
    }

    /// <summary>
    /// Undefined is skipped. Each remaining motion physical must be present in the movement's
    /// dynamics as a DynamicFunction, or the cast fails.
    /// </summary>
    internal void BindMotionDynamics()
    {
        // copy movement dynamics to the phase
        foreach (var phys in Movement.Profile.AvailablePhysicalsForMotion.Where(p => p != Physical.Undefined))
        {

            Dynamics.Bind(phys, ((DynamicFunction)Movement.Dynamics[phys]).Function);
        }
    }
}
}
