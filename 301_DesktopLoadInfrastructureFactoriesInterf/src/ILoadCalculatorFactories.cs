using Shared.Load.DomainModel;
using Shared.Load.DomainModel.MotionProfile;
using Shared.Load.DomainServices.Interfaces;

namespace Desktop.Load.Infrastructure.Factories.Interfaces
{
    /// <summary>
    /// Creates the calculators of the load domain for one axis of the project (by its id).
    /// </summary>
    public interface IMechanicalSystemCalculatorFactory
    {
        IMechanicalSystemCalculator Create(string axisId);
    }

    public interface IMotionProfileCalculatorFactory
    {
        /// <summary>Motion profile and load distribution as stored on the axis.</summary>
        IMotionProfileCalculator Create(string axisId);

        /// <summary>Stored motion profile, given load distribution.</summary>
        IMotionProfileCalculator Create(string axisId, LoadDistribution loadDistribution);

        /// <summary>Given (not yet stored) motion profile, load distribution of the axis.</summary>
        IMotionProfileCalculator Create(string axisId, MotionProfile profile);
    }

    public interface ILoadCharacteristicCalculatorFactory
    {
        ILoadCharacteristicCalculator Create(string axisId);
    }

    public interface IElectricalBrakingRampCalculatorFactory
    {
        IElectricalBrakingRampCalculator Create(string axisId);
    }

    public interface ILoadDiscretizerFactory
    {
        ILoadDiscretizer Create(string axisId, LoadDistribution loadDistribution);
    }

    public interface ILoadValidatorFactory
    {
        ILoadValidator Create(string axisId, LoadDistribution loadDistribution);
    }

    public interface IMechanicalSystemValidatorFactory
    {
        IMechanicalSystemValidator Create(string axisId, LoadDistribution loadDistribution);
    }

    public interface IRadialForceCalculatorFactory
    {
        IRadialForceCalculator Create(string axisId);
    }

    public interface ILoadCycle4DimensioningCalculatorFactory
    {
        ILoadCycle4DimensioningCalculator Create(string axisId);
    }
}
