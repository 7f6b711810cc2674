/*
 * Wraps a sequence of per-axis mechanical system entries and answers queries about it: validity,
 * cycle times, re-discretized loads, brake peak power, spindle inertia and a shared sampling step.
 * Axis lookups take the first entry whose AxisId matches. Parameter, transmission, definition,
 * model and inertia getters read only the first entry in the sequence. An axis cycle time is the
 * sum of its load segment durations. Private min/max helpers over entries with a usable load cycle
 * feed both the cycle time identity check and the common delta T calculation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Load;
using Shared.DCLink.DomainServices.Interfaces;
using Shared.Load.DomainModel;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects.Transmissions;
using Shared.Load.DomainServices.Interfaces;
using Shared.Load.DomainServices.Interfaces.DomainClasses;
using Shared.Load.DomainServices.LoadCycle;
using Shared.Load.DomainServices.MechanicalSystems;
using Shared.Load.DomainServices.MechanicalSystems.Calculators;
using Shared.Load.DomainServices.MotionProfile;
using Math = System.Math;
using Significance = Siemens.Sizer.Significance;
using DomainObjects = Shared.Load.DomainModel.MechanicalSystems.DomainObjects;

namespace Shared.Load.DomainServices.IMechanicalSystemDomainServicesImplementation;

/// <summary>
/// The sequence is kept as passed, so every query enumerates it again and sees whatever it yields
/// at that moment.
/// </summary>
public sealed class MechanicalSystemData(IEnumerable<MechanicalSystemInformation> mechanicalSystemInformations) : EqualityComparerBase<GearDefinition>, IMechanicalSystemData, IMechanicalSystemDataForDcLink, ICloneable<IMechanicalSystemDataForDcLink>, ICloneable<MechanicalSystemData>, IEquatable<MechanicalSystemData>
{
    private readonly IEnumerable<MechanicalSystemInformation> _mechanicalSystemInformations = mechanicalSystemInformations;

    public bool ValidMechanicalSystemDataExists()
    {
        // A null sequence makes the null-conditional yield null, which is not equal to true, so
        // the result is false; an empty sequence is also false.
        return _mechanicalSystemInformations?.Any() == true && _mechanicalSystemInformations.Any(m => m.IsValid);
    }

    public bool ValidLoadCycleDataExists()
    {
        return _mechanicalSystemInformations?.Any() == true && _mechanicalSystemInformations.Any(m => m.LoadCycleDataIsValid);
    }

    public bool IsValidMechanicalSystem(string axisId)
    {
        MechanicalSystemInformation? mechanicalSystemInformation = _mechanicalSystemInformations.FirstOrDefault(a => a.AxisId.Equals(axisId));
        if (mechanicalSystemInformation == null)
        {
            return false;
        }
        // A definition named SpindleWithLoadPoints is reported as not valid whatever its IsValid
        // flag; a missing definition falls through to IsValid.
        return mechanicalSystemInformation.MechanicalSystemDefinition?.Name == "SpindleWithLoadPoints"
            ? false
            : mechanicalSystemInformation.IsValid;
    }

    public bool IsValidForParaxialCalculations(string axisId)
    {
        MechanicalSystemInformation? mechanicalSystemInformation = _mechanicalSystemInformations.FirstOrDefault(a => a.AxisId.Equals(axisId));
        // An unknown axis and a constant-load axis both give false.
        return mechanicalSystemInformation != null && !mechanicalSystemInformation.IsConstantLoad;
    }

    public double GetActualCycleTime(string axisId)
    {
        MechanicalSystemInformation? mechanicalSystemInformation = _mechanicalSystemInformations.FirstOrDefault(a => a.AxisId.Equals(axisId));
        if (mechanicalSystemInformation != null)
        {
            // Example: segments of 0.5, 1.2 and 0.3 give 2.0; an unknown axis returns 0.
            return mechanicalSystemInformation.LoadCycleData.Load.LoadSegments.Sum(s => s.Duration);
        }
        return 0;
    }

    public bool IsCycleTimeIdentical(string[] axisIds)
    {
        // Axis ids with no entry are ignored, and entries are selected once even if an id repeats.
        IEnumerable<MechanicalSystemInformation> mechanicalSystemInformationsWithAxisIds = _mechanicalSystemInformations.Where(x => axisIds.Contains(x.AxisId));
        double? minCycleTime = GetMinCycleTime(mechanicalSystemInformationsWithAxisIds);
        double? maxCycleTime = GetMaxCycleTime(mechanicalSystemInformationsWithAxisIds);
        // False when none of the selected axes has a usable load cycle; with a single usable axis
        // min equals max, so the result is true.
        if (!minCycleTime.HasValue || !maxCycleTime.HasValue)
        {
            return false;
        }
        // Uses the Significance comparison instead of exact double equality.
        return Significance.Compare.Double.IsEqual(minCycleTime.Value, maxCycleTime.Value, 3);
    }

    public (IDiscretizedLoad discretizedLoad, ICalculatedLoadPoints calculatedLoadPoints) ReDiscretizeLoadAndLoadPoints(string axisId, double commonDeltaT, LoadDistribution loadDistribution, (double? Acceleration, double? Jerk) motorValuesForLoadCalculation)
    {
        MechanicalSystemInformation? mechanicalSystemInformation = _mechanicalSystemInformations.FirstOrDefault(a => a.AxisId.Equals(axisId));
        if (mechanicalSystemInformation != null)
        {
            // commonDeltaT is passed through as the sampling step for the discretization.
            CalculateDiscretizeLoadResult calculateDiscretizeLoadResult = DiscretizedLoadCalculator.CalculateDiscretizedLoad(
                mechanicalSystemInformation.LoadCycleData,
                mechanicalSystemInformation.Transmission,
                mechanicalSystemInformation.MechanicalSystemDefinition,
                mechanicalSystemInformation.ParameterValues,
                loadDistribution,
                motorValuesForLoadCalculation,
                commonDeltaT);
            if (calculateDiscretizeLoadResult.IsValid)
            {
                return (calculateDiscretizeLoadResult.DiscretizedLoad, calculateDiscretizeLoadResult.CalculatedLoadPoints);
            }
        }
        // The same (null, null) pair means either an unknown axis or an invalid calculation
        // result, so callers must check both parts.
        return (null, null);
    }

    public double GetMinCycleTimeFromLoads()
    {
        if (_mechanicalSystemInformations.Any(m => m.LoadCycleDataIsValid))
        {
            // Uses the entry flag LoadCycleDataIsValid over all axes, not the private
            // IsValidLoadCycle used for axis subsets, and returns 0.0 rather than null when
            // nothing qualifies.
            return _mechanicalSystemInformations.Where(m => m.LoadCycleDataIsValid).Min(x => x.LoadCycleData.Load.LoadSegments.Sum(l => l.Duration));
        }
        return 0.0;
    }

    public double GetMaxCycleTimeFromLoads()
    {
        if (_mechanicalSystemInformations.Any(m => m.LoadCycleDataIsValid))
        {
            return _mechanicalSystemInformations.Where(m => m.LoadCycleDataIsValid).Max(x => x.LoadCycleData.Load.LoadSegments.Sum(l => l.Duration));
        }
        return 0.0;
    }

    public double GetElectricalBrakePeakPowerWithMotorInertia(string axisId, double sumOfMotorInertia)
    {
        ElectricalBrakeInformation? electricalBrakeInformation = _mechanicalSystemInformations?.FirstOrDefault(x => x.AxisId == axisId)?.ElectricalBrakeInformation;
        if (electricalBrakeInformation != null)
        {
            // Maximum deceleration and maximum speed are converted from rpm to angular units
            // before the calculator combines them with the summed motor inertia and the brake
            // power; a missing axis or missing brake information gives 0.0.
            return ElectricalBrakeCalculator.GetElectricalBrakePeakPowerWithMotorInertia(
                electricalBrakeInformation.MaximumDecelerationRpm.Rpm2Angular(),
                electricalBrakeInformation.MaximumRpm.Rpm2Angular(),
                sumOfMotorInertia,
                electricalBrakeInformation.Power);
        }
        return 0.0;
    }

    public MechanicalModelData GetMechanicalModelData()
    {
        MechanicalSystemInformation? mechanicalSystemInformation = _mechanicalSystemInformations?.FirstOrDefault();
        // A null or empty sequence yields null.
        if (mechanicalSystemInformation == null)
        {
            return null;
        }
        if (mechanicalSystemInformation.MechanicalSystemDefinition == null)
        {
            // Without a definition no calculator can be built, so only an Undefined model type is
            // reported.
            return new MechanicalModelData(ModelType.Undefined);
        }
        // The calculator built from the parameter values and definition supplies the anti-slip
        // acceleration limit and the sinusoidal torque flag.
        IMechanicalCalculator mechanicalCalculator = MechanicalCalculatorFactory.CreateMechanicalCalculator(mechanicalSystemInformation.ParameterValues, mechanicalSystemInformation.MechanicalSystemDefinition);
        return new MechanicalModelData(mechanicalSystemInformation.MechanicalSystemDefinition.ModelType, mechanicalCalculator.GetAntiSlipAccelerationLimit(), mechanicalCalculator.IsTorqueSinusoidal());
    }

    public double? GetSumOfLoadInertia4SpindleMechanics()
    {
        MechanicalSystemInformation? mechanicalSystemInformation = _mechanicalSystemInformations?.FirstOrDefault();
        // Only the first entry is examined, and only a SpindleWithLoadPoints definition produces a
        // value.
        if (mechanicalSystemInformation?.MechanicalSystemDefinition == null || mechanicalSystemInformation.MechanicalSystemDefinition.Name != "SpindleWithLoadPoints")
        {
            return null;
        }
        List<ParameterValue> parameterValues = mechanicalSystemInformation.ParameterValues;
        double? spindleMomentOfInertia = parameterValues.Find((ParameterValue p) => p.Name == "SpindleMomentOfInertia")?.Value;
        double? toolOrPieceMomentOfInertia = parameterValues.Find((ParameterValue p) => p.Name == "ToolOrPieceMomentOfInertia")?.Value;
        double? loadInertia = parameterValues.Find((ParameterValue p) => p.Name == "InertiaLoad")?.Value;
        double? motorInertia = parameterValues.Find((ParameterValue p) => p.Name == "InertiaMotor")?.Value;
        // Missing parameters count as zero and motor inertia is part of the sum; example: spindle
        // 0.02, tool 0.005, no load entry, motor 0.001 give 0.026.
        double sumOfInertia = 0.0;
        if (spindleMomentOfInertia.HasValue)
        {
            sumOfInertia += spindleMomentOfInertia.Value;
        }
        if (toolOrPieceMomentOfInertia.HasValue)
        {
            sumOfInertia += toolOrPieceMomentOfInertia.Value;
        }
        if (loadInertia.HasValue)
        {
            sumOfInertia += loadInertia.Value;
        }
        if (motorInertia.HasValue)
        {
            sumOfInertia += motorInertia.Value;
        }
        return sumOfInertia;
    }

    /// <summary>
    /// The explicit interface implementation delegates to the public Clone so both clone paths
    /// produce the same copy.
    /// </summary>
    IMechanicalSystemDataForDcLink ICloneable<IMechanicalSystemDataForDcLink>.Clone()
    {
        return Clone();
    }

    public MechanicalSystemData Clone()
    {
        // The sequence is cloned through CloneEnumerable, and a null sequence stays null in the
        // copy.
        return new MechanicalSystemData(_mechanicalSystemInformations?.CloneEnumerable());
    }

    public override bool Equals(object? obj)
    {
        return Equals(obj as MechanicalSystemData);
    }

    public bool Equals(MechanicalSystemData? other)
    {
        // Equality rests only on the two sequences via SequenceEqualSafe, and GetHashCode is
        // derived from the same sequence, which keeps the two consistent.
        return other != null && _mechanicalSystemInformations.SequenceEqualSafe(other._mechanicalSystemInformations);
    }

    public override int GetHashCode()
    {
        return HashCode.Combine(_mechanicalSystemInformations.GetEnumerableHashCode());
    }

    public List<ParameterValue> GetParameterValues()
    {
        // Null when the sequence is empty.
        return _mechanicalSystemInformations.FirstOrDefault()?.ParameterValues;
    }

    public DomainObjects.Transmissions.Transmission GetTransmission()
    {
        return _mechanicalSystemInformations.FirstOrDefault()?.Transmission;
    }

    public DomainObjects.MechanicalSystemDefinition GetMechanicalSystemDefinition()
    {
        return _mechanicalSystemInformations.FirstOrDefault()?.MechanicalSystemDefinition;
    }

    /// <summary>
    /// Erhält für eine begrenzte Anzahl an Achsen die gemeinsam genutzt werden sollen die Max und Min Zeiten der Loads.
    /// Als CommonDeltaT wird Min/2048 verwendet, höchstens jedoch 1.
    /// Anhand von Max und der CommonDeltaT wird auf eine Sample-Anzahl von 134217726 überprüft,
    /// wenn diese überschritten wird, wird Max/134217726 als CommonDeltaT verwendet.
    /// </summary>
    /// <param name="axisIds">Achsen deren mechanische Infomartionen durchsucht werden</param>
    /// <returns>Das CommonDeltaT, was verwendet werden sollte für die angegeben Achsen</returns>
    public double? CalculateCommonDeltaT(string[] axisIds)
    {
        IEnumerable<MechanicalSystemInformation> mechanicalSystemInformationsWithShareAxisIds = _mechanicalSystemInformations.Where(x => axisIds.Contains(x.AxisId));
        double? minCycleTime = GetMinCycleTime(mechanicalSystemInformationsWithShareAxisIds);
        double? maxCycleTime = GetMaxCycleTime(mechanicalSystemInformationsWithShareAxisIds);
        if (!minCycleTime.HasValue || !maxCycleTime.HasValue)
        {
            return null;
        }
        // The step is the shortest cycle divided into 2048 samples, capped at 1; example: a 10 s
        // minimum gives about 0.00488, while a 4096 s minimum would give 2 and is cut to 1.
        double commonDeltaT = Math.Min(minCycleTime.Value / 2048, 1.0);
        double maxSampleCount = 134217726.0;
        // The cast truncates the fractional sample count before it is compared with the limit.
        if ((long)(maxCycleTime.Value / commonDeltaT) > maxSampleCount)
        {
            // The step is widened so the longest cycle fits exactly the limit; example: min 10 and
            // max 1,000,000 give 204,800,000 samples, over the limit, so the step becomes about
            // 0.00745.
            commonDeltaT = maxCycleTime.Value / maxSampleCount;
        }
        return commonDeltaT;
    }

    private double? GetMinCycleTime(IEnumerable<MechanicalSystemInformation> mechanicalSystemInformations)
    {
        // Returns null when no selected entry has a usable load cycle; the filtered query is then
        // enumerated again for the minimum.
        if (!mechanicalSystemInformations.Any(IsValidLoadCycle))
        {
            return null;
        }
        return (from axisInfo in mechanicalSystemInformations
            where IsValidLoadCycle(axisInfo)
            select axisInfo).Min(axisInfo => axisInfo.LoadCycleData.Load.LoadSegments.Sum(s => s.Duration));
    }

    private double? GetMaxCycleTime(IEnumerable<MechanicalSystemInformation> mechanicalSystemInformations)
    {
        // Mirrors GetMinCycleTime with Max, so both return null for the same inputs.
        if (!mechanicalSystemInformations.Any(IsValidLoadCycle))
        {
            return null;
        }
        return (from axisInfo in mechanicalSystemInformations
            where IsValidLoadCycle(axisInfo)
            select axisInfo).Max(axisInfo => axisInfo.LoadCycleData.Load.LoadSegments.Sum(s => s.Duration));
    }

    private bool IsValidLoadCycle(MechanicalSystemInformation mechanicalSystemInformation)
    {
        // Usable means load cycle data exists, its load is flagged valid and it has at least one
        // segment, so the duration sum covers real segments.
        return mechanicalSystemInformation.LoadCycleData != null && mechanicalSystemInformation.LoadCycleData.Load.IsValid && mechanicalSystemInformation.LoadCycleData.Load.LoadSegments.Any();
    }
}
