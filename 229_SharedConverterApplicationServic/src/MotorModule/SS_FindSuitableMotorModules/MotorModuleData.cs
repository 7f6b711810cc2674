/*
 * Identifies a reserved motor module by pairing a device id with an order number. The job matches
 * products by the order number and carries the device id into the results. Equality compares both
 * strings ordinally and case-sensitively, and hashing combines both. The same order number under
 * different device ids therefore counts as distinct entries.
 */
using System;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;

namespace Shared.Converter.ApplicationServices.MotorModule.SS_FindSuitableMotorModules
{
    public class MotorModuleData : EqualityComparerBase<MotorModuleData>, ICloneable<MotorModuleData>
    {
        public string DeviceId { get; }
        public string OrderNumber { get; }

        public MotorModuleData(string deviceId, string orderNumber)
        {
            DeviceId = deviceId;
            OrderNumber = orderNumber;
        }

        public MotorModuleData Clone()
        {
            return new MotorModuleData(DeviceId, OrderNumber);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            if (obj is not MotorModuleData other)
                return false;

            if (!string.Equals(DeviceId, other.DeviceId))
                return false;

            if (!string.Equals(OrderNumber, other.OrderNumber))
                return false;

            return true;
        }
        public override int GetHashCode()
        {
            return HashCode.Combine(DeviceId, OrderNumber);
        }
    }
}
