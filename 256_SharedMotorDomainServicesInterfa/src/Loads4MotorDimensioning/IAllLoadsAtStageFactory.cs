using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Load;
using Shared.Load.DomainModel.LoadCharacteristic.DomainObjects;

namespace Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning
{
    /// <summary>
    /// Defines a factory for <see cref="AllLoadsAtStage"/>
    /// </summary>
    /// <remarks>(Common across applications G150, G130, and PDS)</remarks>
    public interface IAllLoadsAtStageFactory
    {
        /// <summary>
        /// create <see cref="AllLoadsAtStage"/> for linear motors
        /// </summary>
        /// <param name="loadCharacteristics"></param>
        /// <param name="ratedForce">rated force of linear motor, used for voltage drop calculation</param>
        /// <param name="velocityAtRatedForce">velocity at rated force</param>
        /// <returns></returns>
        AllLoadsAtStage Create4LinearMotors(ILoadCharacteristicsFactory loadCharacteristics, double ratedForce, double velocityAtRatedForce);

        /// <summary>
        /// create <see cref="AllLoadsAtStage"/> for linear motors
        /// </summary>
        /// <param name="discretizedLoad">data at stage the load points are taken from</param>
        /// <param name="calculatedLoadPoints"></param>
        /// <param name="electricalBrakingData"></param>
        /// <param name="mechanicalModelData"></param>
        /// <returns></returns>
        AllLoadsAtStage Create4LinearMotors(IDiscretizedLoad discretizedLoad,
            ICalculatedLoadPoints calculatedLoadPoints,
            ElectricalBrakingData electricalBrakingData,
            MechanicalModelData mechanicalModelData);
        /// <summary>
        /// create <see cref="AllLoadsAtStage"/> for rotary motors 
        /// </summary>
        /// <param name="loadCharacteristicData"></param>
        /// <returns></returns>
        AllLoadsAtStage Create4RotaryMotors(LoadCharacteristicData loadCharacteristicData);

        /// <summary>
        /// create <see cref="AllLoadsAtStage"/> for rotary motors
        /// </summary>
        /// <param name="discretizedLoad">data at stage the load points are taken from</param>
        /// <param name="calculatedLoadPoints"></param>
        /// <param name="electricalBrakingRamp"></param>
        /// <param name="tensionTorqueMotor"></param>
        /// <param name="mechanicalModelData"></param>
        /// <returns></returns>
        AllLoadsAtStage Create4RotaryMotors(IDiscretizedLoad discretizedLoad,
            ICalculatedLoadPoints calculatedLoadPoints,
            IElectricalBrakingRamp electricalBrakingRamp,
            double? tensionTorqueMotor,
            MechanicalModelData mechanicalModelData);

        /// <summary>
        /// create <see cref="ILoadCycleAtStage"/> with only load segments (and Duty, MechanicalModelData) for creation of ILinearMotorLoadData or IRotaryLoadData
        /// </summary>
        ILoadCycleAtStage CreateLoadCycleFromDiscretizedLoad(IDiscretizedLoad discretizedLoad, MechanicalModelData mechanicalModelData);
    }
}
