/*
 * Fetches motor product data by calling one of two database overloads, chosen by the motor
 * solution's type.
 */
namespace Shared.Motor.ApplicationServices.Common
{
    using Shared.Common.DomainModel.Commons.Enums;
    using Shared.Motor.DomainModel;
    using Shared.Motor.DomainModel.Enums;
    using Shared.Motor.DomainModel.ProductData;
    using Shared.Motor.DomainModel.VoltageData;
    using Shared.Motor.DomainServices.Interfaces.Database;
    using System.Threading;

    public static class MotorQueryHelper
    {
        public static MotorProductData FetchMotorProduct(IDBAdapterForMotors dbAdapterForMotor, MotorProductDataId dataId, IMotorOrDriveSystemVoltageInformation motorVoltageInfo, MotorDimensioningSpecifications motorDimensioningSpecs, MotorSolution motorSolution, StandardSupplySystem standardSupplySystem, CancellationToken cancelToken)
        {
            MotorProductData motorProductData = null;
            // When the solution type identifies motors by connection, the query also gets the
            // connection from the data id and the standard supply system; otherwise both are left
            // out and only the base type id is taken from the data id.
            if(motorSolution.MapToType().IdentifyByConnection())
            {
                motorProductData = dbAdapterForMotor.GetMotorByConditions(dataId.MotorBaseTypeId, dataId.MotorConnection, motorVoltageInfo, motorDimensioningSpecs, motorSolution, standardSupplySystem, cancelToken);
            }
            else
            {
                motorProductData = dbAdapterForMotor.GetMotorByConditions(dataId.MotorBaseTypeId, motorVoltageInfo, motorDimensioningSpecs, motorSolution, cancelToken);
            }
            return motorProductData;
        }
    }
}
