/*
 * Base for parts of a profile that span a time interval and own a PhysicalDynamics holding one
 * function of time per physical. StartTime, EndTime and DeltaTime are set either from a ValueRange
 * through TimeRange or from the dynamics through RefreshTime. Each of them raises a change
 * notification only when its value actually changes. The condition properties sample the dynamics
 * at the start or end time, and the static helpers build the constant and linear functions that
 * derived parts such as Phase bind into the dynamics.
 */
using System;
using System.Collections.Generic;

using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Data;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Tools;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Tracing;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Functions;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Functions.Base;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Functions.Polynomials;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Physics.Contracts;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Physics.Dynamics;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Profiler.Contracts;

namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Profiler.Core.Elements.Base
{
[TraceTopic("TimeEvents")]
[Serializable]
public abstract class TimedElement : NotifyingObject, ITimedElement
{

    /// <summary>
    /// Raised only through FireDynamicsChanged.
    /// </summary>
    public event EventHandler DynamicsChanged;

    // the time-stamps should be calculated by Dynamics TimeRange
    #region private members
    double _StartTime;
    double _EndTime;
    double _DeltaTime;
    #endregion

    public TimedElement()
    {
        this.Dynamics = new PhysicalDynamics();
    }


    /// <summary>
    /// Like EndTime and DeltaTime, this can be set only inside this class, and it notifies only
    /// when the value actually changes.
    /// </summary>
    public double StartTime
    {
        get { return this._StartTime; }
        private set
        {
            if (this._StartTime != value)
            {
                this._StartTime = value;
                FirePropertyChanged("StartTime");
            }
        }
    }

    public double EndTime
    {
        get { return this._EndTime; }
        private set
        {
            if (this._EndTime != value)
            {
                this._EndTime = value;
                FirePropertyChanged("EndTime");
            }
        }
    }
    public double DeltaTime
    {
        get { return this._DeltaTime; }
        private set
        {
            if (this._DeltaTime != value)
            {
                this._DeltaTime = value;
                FirePropertyChanged("DeltaTime");
            }
        }
    }

    /// <summary>
    /// The getter builds a new range from the stored times. The setter does nothing if the range is
    /// unchanged; otherwise it stores minimum, maximum and width, then raises TimeRange after the
    /// individual notifications. The setter does not touch Dynamics.TimeRange.
    /// </summary>
    public ValueRange TimeRange
    {
        get
        {
            return new ValueRange(this.StartTime, this.EndTime);
        }
        set
        {
            if (this.TimeRange != value)
            {
                StartTime = value.Minimum;
                EndTime = value.Maximum;
                DeltaTime = value.Width;
                FirePropertyChanged("TimeRange");
            }
        }
    }

    IPhysicalDynamics ITimedElement.Dynamics
    {
        get { return Dynamics; }
    }

    public PhysicalDynamics Dynamics { get; private set; }

    /// <summary>
    /// Indicates if this part of the load profile is fullfilling all constraints
    /// </summary>
    public bool IsValid { get; set; }

    /// <summary>
    /// Userdefined name of the part, e.g. "Acceleration" for phase of type ConformityAcceleration
    /// </summary>
    public string UserDefinedName { get; set; }


    /// <summary>
    /// Allows to store application specific data
    /// </summary>
    public object Context { get; set; }


    #region private API
    /// <summary>
    /// Pulls the times from the dynamics, the opposite direction to the TimeRange setter. Call it
    /// after changing Dynamics.TimeRange so that the stored times match.
    /// </summary>
    internal void RefreshTime()
    {

        ValueRange tr = this.Dynamics.TimeRange;
        this.StartTime = tr.Minimum;
        this.EndTime = tr.Maximum;
        this.DeltaTime = tr.Width;
    }

    protected void FireDynamicsChanged()
    {

        if (this.DynamicsChanged != null)
            this.DynamicsChanged(this, EventArgs.Empty);
    }

    #endregion

    /// <summary>
    /// Each read takes a new snapshot of the dynamics at EndTime. ConditionsStart does the same at
    /// StartTime and can be overridden.
    /// </summary>
    public IDictionary<Physical, double> ConditionsEnd => GetConditions(this.EndTime);

    public virtual IDictionary<Physical, double> ConditionsStart => GetConditions(this.StartTime);

    internal IDictionary<Physical, double> GetConditions(double time)
    {

        var ps = new PhysicalSnapshot(this.Dynamics, time);
        return ps;
    }


    /// <summary>
    /// Binds a constant function without a time range for each entry, so the element holds those
    /// values; physicals not in the dictionary are not rebound.
    /// </summary>
    internal void CreateStartConditions(IDictionary<Physical, double> conditionsStart)
    {
        foreach (var psv in conditionsStart)
        {
            Dynamics.Bind(psv.Key, (SteadyFunction)new ConstantFunction(psv.Value));
        }
    }


    /// <summary>
    /// The constant function is restricted to timeRange.
    /// </summary>
    public static SteadyFunction CreateConstantFunction(ValueRange timeRange, double value)
    {
        return new ConstantFunction(value).DefineRangeX(timeRange);
    }



    /// <summary>
    /// A straight line through (Minimum, startValue) and (Maximum, endValue), limited to the range.
    /// For example, range [0, 4] with values 0 and 8 gives slope 2 and value 4 at t = 2.
    /// </summary>
    internal static SteadyFunction CreateLinearFunction(ValueRange timeRange, double startValue, double endValue)
    {
        return LinearFunction.
               Create(new DataPoint(timeRange.Minimum, startValue),
                       new DataPoint(timeRange.Maximum, endValue)).
               DefineRangeX(timeRange);
    }

}
}
