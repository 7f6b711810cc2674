using Shared.Motor.DomainModel.GearedMotor;
using Shared.Motor.DomainServices.Interfaces.Transmission;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Load;

namespace Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning
{
    /// <summary>
    /// Provider for the driven mechanical system
    /// </summary>
    /// <remarks>(Common across applications G150, G130, and PDS)</remarks>
    public interface IMechanicalSystemLoadDataProviderForRotaryMotors : ICloneable<IMechanicalSystemLoadDataProviderForRotaryMotors>
    {
        /// <summary>
        /// returns the load data of most asymmetric load characteristic, if either mechanical load investigation or transmission dimensioning was executed
        /// </summary>
        AllLoadsAtStage GetMostAsymmetricLoadData();
        
        /// <summary>
        /// returns the load data at motor shaft
        /// </summary>
        /// <param name="motorTransmission">transmission at motor side shall be different because there are independent transmissions for the different sides in case of belt drive</param>
        /// <returns>if no load data exists, null is returned</returns>
        ILoadCycleAtStage? GetLoadCycleOnMotorShaft(ITransmissionChain motorTransmission);

        /// <summary>
        /// returns the load data of a load characteristic that is symmetric,
        /// first try to find load characteristic with the lowest peak load, if there exist more than one, select them symmetric ones and find the one with the lowest peak load between counter clock wise and clock wise directions
        /// second try to find any other symmetric load characteristic, if there exist more one, select the one with the lowest performance under those load characteristics
        /// other cases raise DataMissingException exception
        /// </summary>
        AllLoadsAtStage GetSymmetricLoadData();

        /// <summary>
        /// returns the count of motors for the mechanical system
        /// </summary>
        int GetCountOfMotors();

        /// <summary>
        /// Period of the load cycle is restricted by the motor with the longest transport periods to ensure that no motor is overloaded. Other motors are thermally overdimensioned accordingly.
        /// </summary>
        (IDiscretizedLoad discretizedLoad, ICalculatedLoadPoints calculatedLoadPoints) ApplyMotorCountToDcLinkLoad(IDiscretizedLoad discretizedLoad, ICalculatedLoadPoints calculatedLoadPoints);

        /// <summary>
        /// mechanical brake can be only selected, if the mechanical system is avaiblable
        /// </summary>
        bool IsMechanicalSystemAvailableForMechanicalBrake();

        /// <summary>
        /// returns the radial force with result radial-force-load-characteristic or measurement configuration result
        /// </summary>
        RadialForce? GetRadialForce();

        /// <summary>
        /// returns the radial force for given torque
        /// </summary>
        double? GetRadialForceForTorque(double torque);

        /// <summary>
        /// returns the tension torque result
        /// </summary>
        double? GetTensionTorque();

        /// <summary>
        /// returns sum of all load inertias transformed to motor shaft of spindle mechanics
        /// </summary>
        /// <returns></returns>
        double? GetSumOfLoadInertia4SpindleMechanics();
    }
}
