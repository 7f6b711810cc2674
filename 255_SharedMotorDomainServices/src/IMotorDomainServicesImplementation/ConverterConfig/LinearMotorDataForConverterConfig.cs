/*
 * Gives converter configuration a fixed Asynchronous technology for linear motors; the class holds
 * no state, so every instance is interchangeable.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainServices.Interfaces.Common;

namespace Shared.Motor.DomainServices.IMotorDomainServicesImplementation.ConverterConfig
{
    public class LinearMotorDataForConverterConfig : EqualityComparerBase<LinearMotorDataForConverterConfig>, IMotorDataForConverterConfig
    {
        public MotorTechnology GetMotorTechnology()
        {
            return MotorTechnology.Asynchronous;
        }

        public IMotorDataForConverterConfig Clone()
        {
            return new LinearMotorDataForConverterConfig();
        }

        public override bool Equals(object obj)
        {
            // With no fields to compare, any other instance of this type is equal, while null and
            // other types are not.
            return obj is LinearMotorDataForConverterConfig linearMotorDataForConverterConfig;
        }

        public override int GetHashCode()
        {
            // A constant hash keeps GetHashCode consistent with Equals, since all instances are
            // equal.
            return 17;
        }
    }
}
