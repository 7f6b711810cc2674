/*
 * Turns the load totals from an all-loads calculator into per-motor load data for the rotary
 * motors that share one mechanical system. The public getters pick a share: the symmetric share is
 * 1 / CountOfMotors, and the most asymmetric share is MaxLoadDistributionRatio as a percentage.
 * DivideResults scales the load characteristics, discretized load, load points and braking ramp by
 * that share, and GetLoadData then hands them to the stage factory. Radial force and tension
 * torque come from the external radial force data and the coupling-side tuple given at
 * construction. Several public methods call Calculate again on every call, because nothing is
 * cached, and all state is read-only after construction.
 */
using System;
using System.Collections.Generic;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Load;
using Shared.Load.DomainModel.LoadCharacteristic.DomainObjects;
using Shared.Load.DomainModel.MechanicalSystems.ExtendedChecks;
using Shared.Load.DomainServices.Interfaces;
using Shared.Load.DomainServices.MechanicalSystems.ExtendedChecks;
using Shared.Motor.DomainModel.GearedMotor;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning;
using Shared.Motor.DomainServices.Interfaces.Transmission;
using Siemens.Sizer.Significance;

namespace Shared.Load.DomainServices.MechanicalSystems;

public class MechanicalSystemLoadDataProviderForRotaryMotors : EqualityComparerBase<MechanicalSystemLoadDataProviderForRotaryMotors>, IMechanicalSystemLoadDataProviderForRotaryMotors
{
    /// <summary>
    /// The two tuples are unpacked into separate properties here. CountOfMotors and
    /// MaxLoadDistributionRatio then drive every division below, and MainSubDataForMotor drives
    /// GetTensionTorque.
    /// </summary>
    public MechanicalSystemLoadDataProviderForRotaryMotors(IAllLoads4MotorDimensioningCalculator allLoads4MotorDimensioningCalculator,
                                                           IMechanicalSystemDataProvider mechanicalSystemDataProvider,
                                                           IAllLoadsAtStageFactory loadsAtStageFactory,
                                                           (int CountOfMotors, double MaxLoadDistributionRatio) motorCountAndAssimetry,
                                                           ExternalRadialForceData radialForceData,
                                                           (bool? IsForceOnMainCouplingSide, double RadialForceData) mainSubDataForMotor)
    {
        AllLoads4MotorDimensioningCalculator = allLoads4MotorDimensioningCalculator;
        MechanicalSystemDataProvider = mechanicalSystemDataProvider;
        LoadsAtStageFactory = loadsAtStageFactory;
        CountOfMotors = motorCountAndAssimetry.CountOfMotors;
        MaxLoadDistributionRatio = motorCountAndAssimetry.MaxLoadDistributionRatio;
        RadialForceData = radialForceData;
        MainSubDataForMotor = mainSubDataForMotor;
    }

    private IAllLoads4MotorDimensioningCalculator AllLoads4MotorDimensioningCalculator { get; }

    private IMechanicalSystemDataProvider MechanicalSystemDataProvider { get; }

    private IAllLoadsAtStageFactory LoadsAtStageFactory { get; }

    private int CountOfMotors { get; }

    /// <summary>
    /// A percentage, turned into a factor by dividing by 100 in the asymmetric getters, so 60
    /// scales every load to 0.6.
    /// </summary>
    private double MaxLoadDistributionRatio { get; }

    private ExternalRadialForceData RadialForceData { get; }

    private (bool? IsForceOnMainCouplingSide, double RadialForceData) MainSubDataForMotor { get; }

    /// <summary>
    /// The load characteristic takes priority: if it is present, the other three arguments are
    /// ignored. Otherwise the discretized load, the load points and the mechanical model data must
    /// all be present, while the braking ramp and tension torque may be null. If neither case is
    /// met, the result is null.
    /// </summary>
    private Motor.DomainServices.Interfaces.Loads4MotorDimensioning.AllLoadsAtStage GetLoadData(LoadCharacteristicData loadCharacteristicData,
                                                                                                IDiscretizedLoad discretizedLoad,
                                                                                                ICalculatedLoadPoints calculatedLoadPoints,
                                                                                                IElectricalBrakingRamp electricalBrakingRamp)
    {
        if (loadCharacteristicData is not null)
        {
            return LoadsAtStageFactory.Create4RotaryMotors(loadCharacteristicData);
        }
        // The null-conditional chain makes a missing provider, system or model data all end up as
        // null, which sends control to the null return.
        var mechanicalModelData = MechanicalSystemDataProvider?.GetMechanicalSystemData()?.GetMechanicalModelData();
        if (discretizedLoad is not null && calculatedLoadPoints is not null && mechanicalModelData is not null)
        {
            return LoadsAtStageFactory.Create4RotaryMotors(discretizedLoad, calculatedLoadPoints, electricalBrakingRamp, GetTensionTorque(), mechanicalModelData);
        }

        return null;
    }

    /// <summary>
    /// Gives one motor the largest share the distribution ratio allows, for example 60 % of each
    /// load value.
    /// </summary>
    public Motor.DomainServices.Interfaces.Loads4MotorDimensioning.AllLoadsAtStage GetMostAsymmetricLoadData() => DivideResults(MaxLoadDistributionRatio / 100d);

    /// <summary>
    /// Uses the same percentage as GetMostAsymmetricLoadData, but starts from the discretized load
    /// already converted through the given motor transmission chain.
    /// </summary>
    public ILoadCycleAtStage GetLoadCycleOnMotorShaft(ITransmissionChain motorTransmission) => DivideResultsOnMotorShaft(MaxLoadDistributionRatio / 100d, motorTransmission);

    /// <summary>
    /// An even split, for example 0.25 of each value with four motors.
    /// </summary>
    public Motor.DomainServices.Interfaces.Loads4MotorDimensioning.AllLoadsAtStage GetSymmetricLoadData() => DivideResults(1d / CountOfMotors);

    public (IDiscretizedLoad discretizedLoad, ICalculatedLoadPoints calculatedLoadPoints) ApplyMotorCountToDcLinkLoad(IDiscretizedLoad discretizedLoad, ICalculatedLoadPoints calculatedLoadPoints)
    {
        // With a count of one or less, the inputs are returned as they are, not cloned.
        if (CountOfMotors <= 1)
        {
            return new(discretizedLoad, calculatedLoadPoints);
        }

        // For three motors, the ratio is 1/3, so a section work load of 90 becomes 30 in the
        // returned clone.
        var ratio = 1d / CountOfMotors;
        var resultedDiscretizedLoad = DivideDiscretizedLoad(discretizedLoad?.Clone(), ratio);
        var resultedCalculatedLoadPoints = DivideCalculatedLoadPoints(calculatedLoadPoints?.Clone(), ratio);
        return new(resultedDiscretizedLoad, resultedCalculatedLoadPoints);
    }

    public RadialForce GetRadialForce()
    {
        // The calculator's radial force is combined with the transmission angle and lever arm from
        // the external data, and any of these may be null.
        var allLoads4MotorDimensioning = AllLoads4MotorDimensioningCalculator?.Calculate();
        return new RadialForce(allLoads4MotorDimensioning?.RadialForce, RadialForceData?.TransmissionAngle.Value, RadialForceData?.LeverArm.Value);
    }

    public double? GetRadialForceForTorque(double torque)
    {
        // The result is null when no external radial force data exists, or when the validator
        // rejects it. Otherwise the pitch diameter and additional factor, which are asserted
        // non-null after validation, are combined with the given torque.
        if (RadialForceData is null)
        {
            return null;
        }

        return RadialForceValidator.ValidateRadialForce(RadialForceData)
                   ? ExtendedChecks.RadialForceCalculator.CalculateRadialFrorce(RadialForceData.PitchDiameter.Value!.Value, torque, RadialForceData.AdditionalFactor.Value!.Value)
                   : null;
    }

    public double? GetTensionTorque()
    {
        // Half of the radial force value, positive on the main coupling side and negative
        // otherwise. For example, 200 gives +100 or -100. When the side is unknown, the result is
        // null.
        return MainSubDataForMotor.IsForceOnMainCouplingSide.HasValue ? MainSubDataForMotor.RadialForceData / 2 * (MainSubDataForMotor.IsForceOnMainCouplingSide.Value ? +1 : -1) : null;
    }

    public double? GetSumOfLoadInertia4SpindleMechanics()
    {
        var allLoads4MotorDimensioning = AllLoads4MotorDimensioningCalculator?.Calculate();
        return allLoads4MotorDimensioning?.SumOfLoadInertia4Spindle;
    }

    /// <summary>
    /// Calculate runs afresh, and each part of its result is divided by the same ratio before
    /// GetLoadData picks which of them to use. A null calculator or result makes every part null,
    /// so GetLoadData returns null.
    /// </summary>
    private Motor.DomainServices.Interfaces.Loads4MotorDimensioning.AllLoadsAtStage DivideResults(double maxLoadRatio)
    {
        var allLoads4MotorDimensioning = AllLoads4MotorDimensioningCalculator?.Calculate();
        var resultedLoadCharacteristicData = DivideLoadCharacteristicData(allLoads4MotorDimensioning?.LoadCharacteristics, maxLoadRatio);
        var resultedDiscretizedLoad = DivideDiscretizedLoad(allLoads4MotorDimensioning?.DiscretizedLoad, maxLoadRatio);
        var resultedCalculatedLoadPoints = DivideCalculatedLoadPoints(allLoads4MotorDimensioning?.CalculatedLoadPoints, maxLoadRatio);
        var resultedElectricalBrakingRamp = DivideElectricalBrakingRamp(allLoads4MotorDimensioning?.ElectricalBrakingRamp, maxLoadRatio);

        return GetLoadData(resultedLoadCharacteristicData, resultedDiscretizedLoad, resultedCalculatedLoadPoints, resultedElectricalBrakingRamp);
    }

    private ILoadCycleAtStage DivideResultsOnMotorShaft(double maxLoadRatio, ITransmissionChain motorTransmission)
    {
        // A null calculator or null shaft load gives null here, and that returns default before
        // the factory is reached. The mechanical model data, on the other hand, may be passed on
        // as null.
        var resultedDiscretizedLoad = DivideDiscretizedLoad(AllLoads4MotorDimensioningCalculator?.CalculateDiscretizedLoadOnMotorShaft(motorTransmission), maxLoadRatio);
        if (resultedDiscretizedLoad is null)
        {
            return default;
        }

        var mechanicalModelData = MechanicalSystemDataProvider?.GetMechanicalSystemData()?.GetMechanicalModelData();
        return LoadsAtStageFactory.CreateLoadCycleFromDiscretizedLoad(resultedDiscretizedLoad, mechanicalModelData);
    }

    private static LoadCharacteristicData DivideLoadCharacteristicData(LoadCharacteristicData loadCharacteristicData,
                                                                       double maxLoadRatio)
    {
        // Scaling is applied to the object returned by Clone, not to the argument. The six
        // headline torque and power values are multiplied first, then the four values of each
        // additional load point.
        var resultedLoadCharacteristicData = loadCharacteristicData?.Clone();
        if (resultedLoadCharacteristicData is not null)
        {
            resultedLoadCharacteristicData.BaseLoadTorque.Value *= maxLoadRatio;
            resultedLoadCharacteristicData.BaseLoadPower.Value *= maxLoadRatio;
            resultedLoadCharacteristicData.OverloadPowerAtCornerLoadSpeed.Value *= maxLoadRatio;
            resultedLoadCharacteristicData.OverloadPowerAtMaxLoadSpeed.Value *= maxLoadRatio;
            resultedLoadCharacteristicData.OverloadTorqueAtCornerLoadSpeed.Value *= maxLoadRatio;
            resultedLoadCharacteristicData.OverloadTorqueAtMaxLoadSpeed.Value *= maxLoadRatio;

            if (resultedLoadCharacteristicData.AdditionalLoadPoints is not null)
            {
                for (var i = 0; i < resultedLoadCharacteristicData.AdditionalLoadPoints.Count; i++)
                {
                    resultedLoadCharacteristicData.AdditionalLoadPoints[i].OverloadPower.Value *= maxLoadRatio;
                    resultedLoadCharacteristicData.AdditionalLoadPoints[i].OverloadTorque.Value *= maxLoadRatio;
                    resultedLoadCharacteristicData.AdditionalLoadPoints[i].BaseLoadPower.Value *= maxLoadRatio;
                    resultedLoadCharacteristicData.AdditionalLoadPoints[i].BaseLoadTorque.Value *= maxLoadRatio;
                }
            }
        }

        return resultedLoadCharacteristicData;
    }

    private static IDiscretizedLoad DivideDiscretizedLoad(IDiscretizedLoad input, double maxLoadRatio)
    {
        // Only the effective work load of sections 0 to NumberOfSections - 1 is scaled, together
        // with the three maxima when MaxValues exists. With ratio 0.5, a maximum work load of 80
        // becomes 40.
        var discretizedLoad = input?.Clone();
        if (discretizedLoad is not null)
        {
            for (var i = 0; i < discretizedLoad.NumberOfSections; i++)
            {
                discretizedLoad.DiscretizedSections.EffectiveWorkLoad[i] *= maxLoadRatio;
            }

            if (discretizedLoad.MaxValues is not null)
            {
                discretizedLoad.MaxValues.SumOfInertiaLoadSide *= maxLoadRatio;
                discretizedLoad.MaxValues.MaximumWorkLoad *= maxLoadRatio;
                discretizedLoad.MaxValues.MaximumStaticWorkLoad *= maxLoadRatio;
            }
        }

        return discretizedLoad;
    }

    private static ICalculatedLoadPoints DivideCalculatedLoadPoints(ICalculatedLoadPoints input, double maxLoadRatio)
    {
        // Inertia is scaled by the same ratio as the five torque components of each load point. A
        // clone whose LoadPoints is null is returned without change.
        var calculatedLoadPoints = input?.Clone();
        if (calculatedLoadPoints?.LoadPoints is not null)
        {
            for (var i = 0; i < calculatedLoadPoints.LoadPoints.Count; i++)
            {
                calculatedLoadPoints.LoadPoints[i].Torque *= maxLoadRatio;
                calculatedLoadPoints.LoadPoints[i].TorqueFrictionRegenerative *= maxLoadRatio;
                calculatedLoadPoints.LoadPoints[i].TorqueGravityRegenerative *= maxLoadRatio;
                calculatedLoadPoints.LoadPoints[i].TorqueFrictionWithoutEfficiency *= maxLoadRatio;
                calculatedLoadPoints.LoadPoints[i].TorqueGravityWithoutEfficiency *= maxLoadRatio;
                calculatedLoadPoints.LoadPoints[i].Inertia *= maxLoadRatio;
            }
        }

        return calculatedLoadPoints;
    }

    /// <summary>
    /// The braking ramp builds its own divided copy, and a null ramp stays null.
    /// </summary>
    private static IElectricalBrakingRamp DivideElectricalBrakingRamp(IElectricalBrakingRamp electricalBrakingRamp, double maxLoadRatio) => electricalBrakingRamp?.GetDividedElectricalBrakingRampData(maxLoadRatio);

    public int GetCountOfMotors() => CountOfMotors;

    /// <summary>
    /// Both conditions must hold. The calculator must report that motion profile and mechanics are
    /// specified, and the model data must not say the torque is sinusoidal. Missing model data
    /// counts as not sinusoidal, but a missing calculator result gives false.
    /// </summary>
    public bool IsMechanicalSystemAvailableForMechanicalBrake()
    {
        var allLoads4MotorDimensioning = AllLoads4MotorDimensioningCalculator?.Calculate();
        var mechanicalModelData = MechanicalSystemDataProvider?.GetMechanicalSystemData()?.GetMechanicalModelData();

        return allLoads4MotorDimensioning?.AreMotionProfileAndMechanicsSpecified == true && mechanicalModelData?.IsTorqueSinusoidal != true;
    }

    #region ICloneable

    /// <summary>
    /// The calculator, data provider and radial force data are each cloned, while the same
    /// LoadsAtStageFactory instance is passed to the copy. The two tuples are rebuilt from the
    /// current values.
    /// </summary>
    public IMechanicalSystemLoadDataProviderForRotaryMotors Clone() => new MechanicalSystemLoadDataProviderForRotaryMotors(AllLoads4MotorDimensioningCalculator?.Clone(),
                                                                                                                           MechanicalSystemDataProvider?.Clone(),
                                                                                                                           LoadsAtStageFactory,
                                                                                                                           new(CountOfMotors, MaxLoadDistributionRatio),
                                                                                                                           RadialForceData?.Clone(),
                                                                                                                           new(MainSubDataForMotor.IsForceOnMainCouplingSide, MainSubDataForMotor.RadialForceData));

    #endregion

    #region Equality Comparer

    /// <summary>
    /// Compares field by field and stops at the first difference. The distribution ratio is
    /// compared through Compare.Double.IsEqual, not with ==.
    /// </summary>
    public override bool Equals(object obj)
    {
        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        if (obj is not MechanicalSystemLoadDataProviderForRotaryMotors other)
        {
            return false;
        }

        if (!EqualityComparer<IAllLoads4MotorDimensioningCalculator>.Default.Equals(AllLoads4MotorDimensioningCalculator, other.AllLoads4MotorDimensioningCalculator))
        {
            return false;
        }

        if (!EqualityComparer<IMechanicalSystemDataProvider>.Default.Equals(MechanicalSystemDataProvider, other.MechanicalSystemDataProvider))
        {
            return false;
        }

        // Two null factories count as equal, while a null factory never equals a non-null one.
        if (!(LoadsAtStageFactory?.Equals(other.LoadsAtStageFactory) ?? other.LoadsAtStageFactory is null))
        {
            return false;
        }

        if (CountOfMotors != other.CountOfMotors)
        {
            return false;
        }

        if (!Compare.Double.IsEqual(MaxLoadDistributionRatio, other.MaxLoadDistributionRatio))
        {
            return false;
        }

        if (!RadialForceData.ObjectsEqual(other.RadialForceData))
        {
            return false;
        }

        if (!(RadialForceData?.Equals(other.RadialForceData) ?? other.RadialForceData is null))
        {
            return false;
        }

        // Tuple equality compares both the nullable side flag and the force value.
        if (!MainSubDataForMotor.Equals(other.MainSubDataForMotor))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// The hash combines the calculator, provider, factory, motor count, ratio and radial force
    /// data.
    /// </summary>
    public override int GetHashCode() => HashCode.Combine(AllLoads4MotorDimensioningCalculator, MechanicalSystemDataProvider, LoadsAtStageFactory, CountOfMotors, MaxLoadDistributionRatio, RadialForceData);

    #endregion
}
