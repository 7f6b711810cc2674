/*
 * Holds fixed utilization lookup tables for function modules, four of them keyed by control mode
 * and performance level and one keyed by a pair of sampling times, plus an axis count limit, a
 * utilization for exceeding it and a caller-supplied factor. The constructor fills every table
 * with constant values; only the factor comes from outside. GetPerformanceModuleUtilization finds
 * one of the four mode tables by property name through reflection, while
 * GetBasicPositionerUtilization reads the sampling table directly, and both return null for a
 * missing key. Clone, Equals and GetHashCode work over the same tables and values.
 */
using Compare = Siemens.Sizer.Significance.Compare;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.CE.DomainModel.Enums;
using Siemens.Sizer.Significance;


namespace Shared.CE.DomainModel.Utilization;

/// <summary>
/// Data source for Function Modules.
/// </summary>
public sealed class FunctionModuleDataProvider : ICloneable<FunctionModuleDataProvider>, IEquatable<FunctionModuleDataProvider>
{
  /// <summary>
  /// Only Servo entries exist here, so any other control mode yields null from
  /// GetPerformanceModuleUtilization; the other mode tables likewise cover only the pairs listed in
  /// the constructor.
  /// </summary>
  public Dictionary<(ControlMode ControlMode, FunctionModulePerformance Performance), double> SetpointChanel { get; }
  public Dictionary<(ControlMode ControlMode, FunctionModulePerformance Performance), double> ExtendedBrakeControl { get; }

  public Dictionary<(ControlMode ControlMode, FunctionModulePerformance Performance), double> TechnologyController { get; }

  public Dictionary<(ControlMode ControlMode, FunctionModulePerformance Performance), double> ExtendedMessages { get; }

  /// <summary>
  /// The first sampling is the basic positioner time and the second the position control time,
  /// matching the parameter order of GetBasicPositionerUtilization.
  /// </summary>
  public Dictionary<(Sampling, Sampling), OrdinalData> BasicPositioner { get; }

  /// <summary>
  /// Set to constants in the constructor and not read by any method here except Equals and
  /// GetHashCode.
  /// </summary>
  public int BasicPositionerAxisCountLimit { get; }

  public double BasicPositionerAxisCountLimitExceededUtilization { get; }

  public double UtilizationFactor { get; }

  /// <summary>
  /// The factor is only stored; none of the table values in this class are scaled by it.
  /// </summary>
  public FunctionModuleDataProvider(double utilizationFactor)
  {
    this.SetpointChanel = new Dictionary<(ControlMode ControlMode, FunctionModulePerformance Performance), double>()
    {
        { (ControlMode.Servo, FunctionModulePerformance.High), 0.6 },
        { (ControlMode.Servo, FunctionModulePerformance.Medium), 0.2 },
    };

    this.ExtendedBrakeControl = new Dictionary<(ControlMode ControlMode, FunctionModulePerformance Performance), double>()
    {
         { (ControlMode.Servo, FunctionModulePerformance.High), 0.0 },
         { (ControlMode.Vector, FunctionModulePerformance.High), 0.0 },
         { (ControlMode.Vector_FW64, FunctionModulePerformance.High), 0.0 },
         { (ControlMode.V_f, FunctionModulePerformance.High), 0.0 },
    };

    this.TechnologyController = new Dictionary<(ControlMode ControlMode, FunctionModulePerformance Performance), double>()
    {
        { (ControlMode.Servo, FunctionModulePerformance.High), 1.2 },
        { (ControlMode.Servo, FunctionModulePerformance.Medium), 0.5 },
        { (ControlMode.Servo, FunctionModulePerformance.Low), 0.3 },

        { (ControlMode.Vector, FunctionModulePerformance.High), 0.5 },
        { (ControlMode.Vector, FunctionModulePerformance.Low), 0.3 },

        { (ControlMode.Vector_FW64, FunctionModulePerformance.High), 0.5 },
        { (ControlMode.Vector_FW64, FunctionModulePerformance.Low), 0.3 },

        { (ControlMode.V_f, FunctionModulePerformance.High), 0.5 },
        { (ControlMode.V_f, FunctionModulePerformance.Low), 0.3 },
    };

    this.ExtendedMessages = new Dictionary<(ControlMode ControlMode, FunctionModulePerformance Performance), double>()
    {
        { (ControlMode.Servo, FunctionModulePerformance.Low), 0.3 },
        { (ControlMode.Vector, FunctionModulePerformance.Low), 0.3 },
        { (ControlMode.Vector_FW64, FunctionModulePerformance.Low), 0.3 },
        { (ControlMode.V_f, FunctionModulePerformance.Low), 0.3 },
    };

    // Eight pairs are listed; for example (EightMs, EightMs) has no entry, so a lookup with it
    // returns null.
    this.BasicPositioner = new Dictionary<(Sampling, Sampling), OrdinalData>()
    {
           { (Sampling.TwoMs, Sampling.OneMs), new OrdinalData(6.65, 3.67) },
           { (Sampling.TwoMs, Sampling.TwoMs), new OrdinalData(3.95, 2.14) },

           { (Sampling.FourMs, Sampling.OneMs), new OrdinalData(4.66, 2.37) },
           { (Sampling.FourMs, Sampling.TwoMs), new OrdinalData(2.69, 1.37) },
           { (Sampling.FourMs, Sampling.FourMs), new OrdinalData(2.02, 1.1) },

           { (Sampling.EightMs, Sampling.OneMs), new OrdinalData(3.49, 1.58) },
           { (Sampling.EightMs, Sampling.TwoMs), new OrdinalData(2.33, 1.18) },
           { (Sampling.EightMs, Sampling.FourMs), new OrdinalData(1.39, 0.72) },
    };

    this.BasicPositionerAxisCountLimit = 6;
    this.BasicPositionerAxisCountLimitExceededUtilization = 30.0;
    this.UtilizationFactor = utilizationFactor;
  }

  public double? GetPerformanceModuleUtilization(string moduleName, ControlMode controlMode, FunctionModulePerformance performance)
  {
    // moduleName must exactly match, case included, the name of one of the four mode tables; First
    // throws when no public property has that name, and a property of another type, such as
    // BasicPositioner, leaves the cast null so the lookup below throws.
    var prop = this.GetType().GetProperties().First(x => x.Name == moduleName);

    var dictionary = prop.GetValue(this) as Dictionary<(ControlMode ControlMode, FunctionModulePerformance Performance), double>;
    (ControlMode ControlMode, FunctionModulePerformance Performance) key = (controlMode, performance);
    // For example, ("TechnologyController", Servo, Medium) returns 0.5, while
    // ("TechnologyController", Vector, Medium) finds no entry and returns null.
    if (dictionary!.TryGetValue(key, out var value))
    {
      return value;
    }
    return null;
  }

  public OrdinalData? GetBasicPositionerUtilization(Sampling basicPositioner, Sampling positionControl)
  {
    // Missing sampling pairs give null rather than an exception, so callers must handle an absent
    // result.
    if (BasicPositioner.TryGetValue((basicPositioner, positionControl), out OrdinalData? result))
    {
      return result;
    }
    return null;
  }

  public FunctionModuleDataProvider Clone()
  {
    // The copy gets new tables filled by the constructor, so it shares no dictionary with this
    // instance and carries only the factor across.
    return new FunctionModuleDataProvider(this.UtilizationFactor);
  }

  public override bool Equals(object? obj)
  {
    // An object of another type becomes null through the cast and so compares unequal.
    return this.Equals(obj as FunctionModuleDataProvider);
  }

  public bool Equals(FunctionModuleDataProvider? other)
  {
    // A null argument gives false; tables go through SequenceEqualSafe and the two double values
    // through Compare.Double.IsEqual instead of ==.
    return other != null
        && this.SetpointChanel.SequenceEqualSafe(other.SetpointChanel)
              && this.ExtendedBrakeControl.SequenceEqualSafe(other.ExtendedBrakeControl)
             && this.TechnologyController.SequenceEqualSafe(other.TechnologyController)
              && this.ExtendedMessages.SequenceEqualSafe(other.ExtendedMessages)
              && this.BasicPositioner.SequenceEqualSafe(other.BasicPositioner)
              && this.BasicPositionerAxisCountLimit == other.BasicPositionerAxisCountLimit
              && Compare.Double.IsEqual(this.BasicPositionerAxisCountLimitExceededUtilization, other.BasicPositionerAxisCountLimitExceededUtilization)
              && Compare.Double.IsEqual(this.UtilizationFactor, other.UtilizationFactor);
  }

  public override int GetHashCode()
  {
    // Combines the same eight members that Equals checks, hashing each table through
    // GetEnumerableHashCode.
    int h = HashCode.Combine(
       this.SetpointChanel.GetEnumerableHashCode(),
       this.ExtendedBrakeControl.GetEnumerableHashCode(),
       this.TechnologyController.GetEnumerableHashCode(),
       this.ExtendedMessages.GetEnumerableHashCode(),
       this.BasicPositioner.GetEnumerableHashCode(),
       this.BasicPositionerAxisCountLimit,
       this.BasicPositionerAxisCountLimitExceededUtilization,
       this.UtilizationFactor);
    return h;
  }
}
