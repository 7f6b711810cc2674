/*
 * Declares a cloneable source of the motor technology for converter configuration.
 */
using System;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Converter.DomainServices.Interfaces.Common
{
    public interface IMotorDataForConverterConfig : ICloneable<IMotorDataForConverterConfig>
    {
        MotorTechnology GetMotorTechnology();
    }
}
