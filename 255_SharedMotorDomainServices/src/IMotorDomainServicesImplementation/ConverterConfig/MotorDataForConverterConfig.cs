/*
 * Gives converter configuration the motor technology of a catalogue motor, looked up through the
 * database adapter from the motor's product data id. The id is the only part of its identity:
 * Equals and GetHashCode ignore the adapter, and Clone reuses both references.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainServices.Interfaces.Common;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainServices.Interfaces.Database;
using System;
using System.Threading;

namespace Shared.Motor.DomainServices.IMotorDomainServicesImplementation.ConverterConfig
{
    public class MotorDataForConverterConfig : EqualityComparerBase<MotorDataForConverterConfig>, IMotorDataForConverterConfig
    {
        private readonly IDBAdapterForMotors _dbAdapterForMotors;

        private readonly MotorProductDataId _motorProductDataId;

        public MotorDataForConverterConfig(IDBAdapterForMotors dbAdapterForMotors, MotorProductDataId motorProductDataId)
        {
            _dbAdapterForMotors = dbAdapterForMotors;
            _motorProductDataId = motorProductDataId;
        }

        public MotorTechnology GetMotorTechnology()
        {
            // Queries the adapter on every call without caching; a null id passes a null base type
            // id, and a null basic-data record yields MotorTechnology.UNKNOWN. The lookup cannot
            // be cancelled.
            return _dbAdapterForMotors.GetMotorBasicData(_motorProductDataId?.MotorBaseTypeId, CancellationToken.None)?.MotorTechnology
                   ?? MotorTechnology.UNKNOWN;
        }

        public IMotorDataForConverterConfig Clone()
        {
            // The copy shares the same adapter and id objects with this instance.
            return new MotorDataForConverterConfig(_dbAdapterForMotors, _motorProductDataId);
        }

        public override bool Equals(object obj)
        {
            if (obj is not MotorDataForConverterConfig motorDataForConverterConfig)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // Two instances with equal ids are equal even when they hold different adapters.
            if (!_motorProductDataId.ObjectsEqual(motorDataForConverterConfig._motorProductDataId))
            {
                return false;
            }

            return true;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(_motorProductDataId);
        }
    }
}
