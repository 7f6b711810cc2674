/*
 * Pairs one geared motor or drive system result with the loads it was dimensioned for, so ratio
 * optimization can read statuses, utilization, frequency and gearbox data through
 * IGearedMotorForRatioOptimization. Most getters use null-conditional access and return null when
 * the result or a nested part is missing.
 */
using Shared.Motor.DomainServices.GearedMotorStrategyImplementation;
using Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel.GearedMotor;

namespace Shared.Motor.DomainServices.GearBoxCalculations
{
    public class GearedMotorOrDriveSystemDataWithLoads : IGearedMotorForRatioOptimization
    {
        public GearedMotorOrDriveSystemData GearedMotorOrDriveSystemData { get; }
        public AllLoadsAtStage LoadsOnMotor { get; }

        /// <summary>
        /// Both arguments are stored as given, with no copying or checks.
        /// </summary>
        public GearedMotorOrDriveSystemDataWithLoads(GearedMotorOrDriveSystemData? gearedMotorOrDriveSystemData, AllLoadsAtStage loadsOnMotor)
        {
            GearedMotorOrDriveSystemData = gearedMotorOrDriveSystemData;
            LoadsOnMotor = loadsOnMotor;
        }

        public ValidationResult? GetLoadStatus()
        {
            return GearedMotorOrDriveSystemData?.Ok_LoadStatus;
        }

        public ValidationResult? GetSumStatus()
        {
            return GearedMotorOrDriveSystemData?.Ok_SumStatus;
        }

        public double? GetMaxUtilization()
        {
            return GearedMotorOrDriveSystemData?.MotorCompleteDimensioningData?.DimensioningResults?.UtilizationOfMaxPossibleTorque;
        }

        public double? GetMinConstantFrequency()
        {
            return GearedMotorOrDriveSystemData?.MotorCompleteDimensioningData?.MinimumConstantOutputFrequency;
        }

        public double? GetAverageLoadSpeed()
        {
            // Unlike the other getters, this one reads LoadsOnMotor directly, with no
            // null-conditional access.
            return LoadsOnMotor.GetAverageWorkSpeed();
        }

        public GearBoxData? GetGearboxData()
        {
            return GearedMotorOrDriveSystemData?.GearBoxData;
        }

        public GearedMotorOrDriveSystemData GetGearedMotorOrDriveSystemData()
        {
            return GearedMotorOrDriveSystemData;
        }
        /// <summary>
        /// This wrapper holds no adapter data, and calling this method always throws
        /// NotSupportedException.
        /// </summary>
        public Motor.DomainModel.GearedMotor.Adapter.AdapterGearedMotorData GetAdapterGearedMotorData()
        {
            throw new NotSupportedException();
        }
    }
}
