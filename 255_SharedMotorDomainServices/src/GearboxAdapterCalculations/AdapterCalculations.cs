/*
 * Data carriers and the calculation for checking a gearbox adapter against the loads of a geared
 * motor. CalculateAdapterResults converts the loads at the adapter output into adapter-input loads
 * using the adapter's inertia and efficiency. It then runs a five-criterion pass/fail check and
 * extracts the delivered and peak operating points from those input loads.
 * AdapterGearedMotorDataWithLoads exposes adapter-based geared-motor results through the
 * ratio-optimization interface. AdapterInfoForGearboxCheck reads the reinforced-bearing option
 * from the adapter's short options.
 */
using System.Diagnostics;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel.GearedMotor;
using Shared.Motor.DomainModel.GearedMotor.Adapter;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainServices.ConfigurationEngine;
using Shared.Motor.DomainServices.GearedMotorStrategyImplementation;
using Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning;
using Shared.Motor.DomainServices.LoadCalculations;
using Siemens.Sizer.Significance;
using MyCompare = Siemens.Sizer.Significance.Compare;

namespace Shared.Motor.DomainServices.GearboxAdapterCalculations;

/// <summary>
/// Most getters null-propagate through GearedMotorData, but the average load speed is read directly
/// from LoadsOnMotor.
/// </summary>
public class AdapterGearedMotorDataWithLoads : IGearedMotorForRatioOptimization
{
    public AdapterGearedMotorData GearedMotorData { get; }
    public AllLoadsAtStage LoadsOnMotor { get; }

    public AdapterGearedMotorDataWithLoads(AdapterGearedMotorData gearedMotorData, AllLoadsAtStage loadsOnMotor)
    {
        GearedMotorData = gearedMotorData;
        LoadsOnMotor    = loadsOnMotor;
    }
    
    public ValidationResult? GetLoadStatus() => GearedMotorData?.Ok_LoadStatus;

    public ValidationResult? GetSumStatus() => GearedMotorData?.Ok_SumStatus;

    public double? GetMaxUtilization() => GearedMotorData?.MotorCompleteDimensioningData?.DimensioningResults?.UtilizationOfMaxPossibleTorque;
    public double? GetMinConstantFrequency() => GearedMotorData?.MotorCompleteDimensioningData?.MinimumConstantOutputFrequency;
    public double? GetAverageLoadSpeed() => LoadsOnMotor.GetAverageWorkSpeed();
    public GearBoxData GetGearboxData() => GearedMotorData?.GearBoxData;
    /// <summary>
    /// This variant carries adapter data only, so callers must use GetAdapterGearedMotorData; this
    /// getter always throws.
    /// </summary>
    public GearedMotorOrDriveSystemData GetGearedMotorOrDriveSystemData() => throw new NotSupportedException();
    public AdapterGearedMotorData GetAdapterGearedMotorData() => GearedMotorData;
}

public class AdapterInfoForGearboxCheck
{
    public const string OptionReinforcedBearing  = "A30";

    public AdapterInfoForGearboxCheck(string adapterType, string adapterOptions)
    {
        AdapterType    = adapterType;
        AdapterOptions = adapterOptions;
    }

    public string AdapterType { get; }
    public string AdapterOptions { get; }
    /// <summary>
    /// True when the split short options of AdapterOptions contain the "A30" code.
    /// </summary>
    public bool ReinforcedBearing => OrderNumberOperations.SplitShortOptions(AdapterOptions).Contains(OptionReinforcedBearing);
}

/// <summary>
/// Input for CalculateAdapterResults. The loads are those at the adapter output, and the
/// consequences may supply a speed limit that tightens the adapter's own maximum input speed.
/// </summary>
public class CalculateAdapterInput
{
    public GearBoxAdapterProductData           AdapterProductData { get; }
    public AllLoadsAtStage                     LoadsOnAdapterOutput   { get; }
    public MotorConfigurationConsequences      Consequences4GearBox     { get; }

    public CalculateAdapterInput(GearBoxAdapterProductData adapterProductData, AllLoadsAtStage loadsOnAdapterOutput,
        MotorConfigurationConsequences consequences4GearBox)
    {
        AdapterProductData      = adapterProductData;
        LoadsOnAdapterOutput    = loadsOnAdapterOutput;
        Consequences4GearBox    = consequences4GearBox;
    }
}

/// <summary>
/// Pairs an adapter's product data with its check status, result points, input-side loads and
/// consequences; the debugger shows the product id.
/// </summary>
[DebuggerDisplay("{ProductData.GeneralData.Id}")]
public class GearboxAdapterWithResults
{
    public GearBoxAdapterProductData           ProductData { get; }
    public GearBoxAdapterDimensioningStatus?   DimensioningStatus { get; }
    public GearBoxAdapterDimensioningResults?  DimensioningResults { get; }
    public AllLoadsAtStage                     LoadsOnAdapterInput   { get; }
    public MotorConfigurationConsequences      Consequences4GearBox     { get; }

    public GearboxAdapterWithResults(GearBoxAdapterProductData productData, GearBoxAdapterDimensioningStatus? dimensioningStatus,
        GearBoxAdapterDimensioningResults? dimensioningResults,
        AllLoadsAtStage loadsOnAdapterInput, MotorConfigurationConsequences consequences4GearBox)
    {
        ProductData            = productData;
        DimensioningStatus     = dimensioningStatus;
        DimensioningResults    = dimensioningResults;
        LoadsOnAdapterInput    = loadsOnAdapterInput;
        Consequences4GearBox   = consequences4GearBox;
    }
}

/// <summary>
/// Result of CalculateAdapterResults, carrying the converted input-side loads so later stages can
/// continue from them.
/// </summary>
public class CalculateAdapterOutput
{
    public GearBoxAdapterDimensioningStatus?   DimensioningStatus { get; }
    public GearBoxAdapterDimensioningResults?  DimensioningResults { get; }
    public AllLoadsAtStage                     LoadsOnAdapterInput   { get; }

    public CalculateAdapterOutput(GearBoxAdapterDimensioningStatus? dimensioningStatus,
        GearBoxAdapterDimensioningResults? dimensioningResults,
        AllLoadsAtStage loadsOnAdapterInput)
    {
        DimensioningStatus     = dimensioningStatus;
        DimensioningResults    = dimensioningResults;
        LoadsOnAdapterInput    = loadsOnAdapterInput;
    }
}

public class GearBoxAdapterDimensioningresults
{
}

public static class GearboxAdapterResultsCalculator
{
    /// <summary>
    /// The loads are converted first because both the check and the result extraction compare
    /// input-side values, and the adapter's limits are input torque and input speed.
    /// </summary>
    public static CalculateAdapterOutput CalculateAdapterResults(CalculateAdapterInput input)
    {
        var loadsOnAdapter = LoadAtStageCalculatorForAllLoads.CalculateLoadsOnAdapterInput(input.LoadsOnAdapterOutput, input.AdapterProductData.MechanicalData.Inertia, 
            input.AdapterProductData.MechanicalData.Eta);
        var dimensioningStatus = CheckAdapterAgainstLoad(loadsOnAdapter, input.AdapterProductData, input.Consequences4GearBox);
        var dimensioningResults = CalculateGearboxAdapterDimensioningResults(loadsOnAdapter);
        return new CalculateAdapterOutput(dimensioningStatus, dimensioningResults, loadsOnAdapter);
    }
    
    /// <summary>
    /// Statuses are returned in this order: max input torque, gearbox-dependent torque, max input
    /// speed, braking torque, braking speed. Each starts as Error and becomes Ok only when both the
    /// load value and the matching limit exist and the load does not exceed the limit. Null loads
    /// or null adapter data give all five Error.
    /// </summary>
    public static GearBoxAdapterDimensioningStatus CheckAdapterAgainstLoad(AllLoadsAtStage loadsOnAdapterInput, GearBoxAdapterProductData? adapterData,
        MotorConfigurationConsequences? consequences4GearBox)
    {
        if (loadsOnAdapterInput == null)
        {
            return new GearBoxAdapterDimensioningStatus(ValidationResult.Error, ValidationResult.Error,
                ValidationResult.Error, ValidationResult.Error, ValidationResult.Error);
        }

        if (adapterData == null)
        {
            return new GearBoxAdapterDimensioningStatus(ValidationResult.Error, ValidationResult.Error,
                ValidationResult.Error, ValidationResult.Error, ValidationResult.Error);
        }
        
        // The maxima come from the load cycle when it has segments, otherwise from the load
        // characteristics. With neither, both stay null and criteria 1–3 remain Error.
        double? maxWorkLoad = null;
        double? maxWorkSpeed = null;

        if (loadsOnAdapterInput.HasLoadCycleWithSegments())
        {
            maxWorkLoad = loadsOnAdapterInput.LoadCycleAtStage.LoadCycle4MaxValues.AbsoluteMaxWorkLoadPoint.WorkLoad;
            maxWorkSpeed = loadsOnAdapterInput.LoadCycleAtStage.LoadCycle4MaxValues.AbsoluteMaxWorkSpeedPoint.WorkSpeed;
        }
        else if (loadsOnAdapterInput.LoadCharacteristics != null)
        {
            // Characteristic points carry speed in X and load in Y.
            maxWorkLoad = loadsOnAdapterInput.LoadCharacteristics.AbsMaxWorkLoadPoint.Y;
            maxWorkSpeed = loadsOnAdapterInput.LoadCharacteristics.AbsMaxWorkSpeedPoint.X;
        }

        // criterion 1: maximum permissible torque
        var maxInputTorqueStatus = ValidationResult.Error;
        // The same maximum load is compared against the emergency input torque here and against
        // the gearbox-dependent torque M1 in criterion 2.
        if (maxWorkLoad.HasValue)
        {
            if (adapterData.MechanicalData.MaxEmergencyInputTorque.HasValue)
            {
                maxInputTorqueStatus = MyCompare.Double.IsLowerOrEqual(maxWorkLoad.Value,
                    adapterData.MechanicalData.MaxEmergencyInputTorque.Value)
                    ? ValidationResult.Ok
                    : ValidationResult.Error;
            }
        }

        // criterion 2: maximum permissible torque GB dependent
        var maxInputTorqueStatusGearBoxDependent = ValidationResult.Error;
        if (maxWorkLoad.HasValue)
        {
            if (adapterData.MechanicalData.TorqueM1GbDependent.HasValue)
            {
                maxInputTorqueStatusGearBoxDependent = MyCompare.Double.IsLowerOrEqual(maxWorkLoad.Value,
                    adapterData.MechanicalData.TorqueM1GbDependent.Value)
                    ? ValidationResult.Ok
                    : ValidationResult.Error;
            }
        }

        // criterion 3: maximum operating speed
        var maxInputSpeedStatus = ValidationResult.Error;
        
        // The effective speed limit is the lower of the adapter's maximum input speed and a
        // positive speed limit from the consequences. A positive consequence limit also applies
        // alone when the adapter has none. Example: adapter 3000 and consequence 2500 give 2500; a
        // consequence of 0 or null keeps 3000.
        SZDouble? maxInputSpeed = adapterData.MechanicalData.MaxInputSpeed;
        
        if (consequences4GearBox != null)
        {
            if (consequences4GearBox.SpeedLimit.HasValue)
            {
                if (Siemens.Sizer.Significance.Compare.Double.IsGreater(consequences4GearBox.SpeedLimit.Value, 0.0))
                {
                    if (maxInputSpeed.HasValue)
                    {
                        if (Siemens.Sizer.Significance.Compare.Double.IsLower(consequences4GearBox.SpeedLimit.Value, maxInputSpeed.Value))
                        {
                            maxInputSpeed = consequences4GearBox.SpeedLimit;
                        }
                    }
                    else
                    {
                        maxInputSpeed = consequences4GearBox.SpeedLimit;
                    }
                    
                }
            }
        }

        // If either the maximum work speed or the effective limit is missing, the speed status
        // stays Error.
        if (maxWorkSpeed.HasValue && maxInputSpeed.HasValue)
        {
            maxInputSpeedStatus = MyCompare.Double.IsLowerOrEqual(maxWorkSpeed.Value, maxInputSpeed.Value)
                ? ValidationResult.Ok
                : ValidationResult.Error;
        }

        // criterion 4: generator braking torque
        var maxBrakingTorqueStatus = ValidationResult.Error;
        // criterion 5: generator braking speed
        var maxBrakingSpeedStatus = ValidationResult.Error;
        // The braking criteria use the electrical braking ramp's load and speed, and without a
        // ramp both stay Error. Braking speed is compared against the adapter's own maximum input
        // speed, not the limit reduced by the consequences.
        if (loadsOnAdapterInput.ElectricalBrakingRamp != null)
        {
            if (adapterData.MechanicalData.MaxEmergencyInputTorque.HasValue)
            {
                maxBrakingTorqueStatus = MyCompare.Double.IsLowerOrEqual(loadsOnAdapterInput.ElectricalBrakingRamp.BrakingLoad,
                    adapterData.MechanicalData.MaxEmergencyInputTorque.Value)
                    ? ValidationResult.Ok
                    : ValidationResult.Error;
            }

            if (adapterData.MechanicalData.MaxInputSpeed.HasValue)
            {
                maxBrakingSpeedStatus = MyCompare.Double.IsLowerOrEqual(loadsOnAdapterInput.ElectricalBrakingRamp.LoadSpeed,
                    adapterData.MechanicalData.MaxInputSpeed.Value)
                    ? ValidationResult.Ok
                    : ValidationResult.Error;
            }
        }

        return new GearBoxAdapterDimensioningStatus(maxInputTorqueStatus, maxInputTorqueStatusGearBoxDependent,
            maxInputSpeedStatus, maxBrakingTorqueStatus, maxBrakingSpeedStatus);
    }

    /// <summary>
    /// The delivered point is (average work speed, effective work load) and the max point is the
    /// absolute max-load point, both from a segmented load cycle. With only load characteristics,
    /// just the max point is set and the index stays -1. Null loads give both points null.
    /// </summary>
    private static GearBoxAdapterDimensioningResults CalculateGearboxAdapterDimensioningResults(AllLoadsAtStage loadsOnAdapterInput)
    {
        if (loadsOnAdapterInput == null)
        {
            return new GearBoxAdapterDimensioningResults(null, null, -1);
        }
        
        CurvePoint2D deliveredPoint = null;
        CurvePoint2D maxPoint = null;
        
        var absMaxIndex = -1;

        if (loadsOnAdapterInput.HasLoadCycleWithSegments())
        {
            deliveredPoint = new CurvePoint2D(loadsOnAdapterInput.LoadCycleAtStage.AverageWorkSpeed, loadsOnAdapterInput.LoadCycleAtStage.EffectiveWorkLoad);
            maxPoint = new CurvePoint2D(loadsOnAdapterInput.LoadCycleAtStage.LoadCycle4MaxValues.AbsoluteMaxWorkLoadPoint.WorkSpeed, loadsOnAdapterInput.LoadCycleAtStage.LoadCycle4MaxValues.AbsoluteMaxWorkLoadPoint.WorkLoad);
            // Index of the cycle segment holding the maximum load; -1 means no segmented load
            // cycle was used.
            absMaxIndex = loadsOnAdapterInput.LoadCycleAtStage.LoadCycle4MaxValues.Index4MaxWorkLoadPoint;
        }
        else if (loadsOnAdapterInput.LoadCharacteristics?.AbsMaxWorkLoadPoint != null)
        {
            maxPoint = new CurvePoint2D(loadsOnAdapterInput.LoadCharacteristics.AbsMaxWorkLoadPoint.X,
                loadsOnAdapterInput.LoadCharacteristics.AbsMaxWorkLoadPoint.Y);
        }
        
        return new GearBoxAdapterDimensioningResults(deliveredPoint, maxPoint, absMaxIndex);
    }
}
