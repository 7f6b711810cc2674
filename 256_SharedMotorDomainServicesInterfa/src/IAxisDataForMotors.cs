/*
 * Cloneable contract for per-series motor queries: whether a motor series is limited for vector
 * control, which control modes a series supports, and manufacturer info for motor or gearbox
 * series by id.
 */
using System.Collections.Generic;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Motor.DomainServices.Interfaces
{
    public interface IAxisDataForMotors : ICloneable<IAxisDataForMotors>
    {
        public bool IsOneMotorSeriesLimitedForVectorControl();
        public IReadOnlyList<ControlMode> GetSupportedControlModesForMotorSeries(int motorSeriesId);
        public ManufacturerInfo GetMotorSeriesManufacturerInfo(int seriesId);
        public ManufacturerInfo GetGearboxSeriesManufacturerInfo(int seriesId);
    }
}
