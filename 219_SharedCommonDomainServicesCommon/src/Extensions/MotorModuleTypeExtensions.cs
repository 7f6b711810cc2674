using System;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Common.DomainServices.Commons.Extensions
{
    public static class MotorModuleTypeExtensions
    {
        /// <summary>
        /// Converts the given <paramref name="motorModuleType" /> to corresponding <see cref="EndpointDevice"/> instance.
        /// </summary>
        /// <param name="motorModuleType">The motor module type to convert.</param>
        /// <returns>The corresponding <see cref="EndpointDevice"/> to the given <paramref name="motorModuleType" />.</returns>
        public static EndpointDevice ToEndpointDevice(this MotorModuleType motorModuleType) =>
            motorModuleType switch
            {
                MotorModuleType.Single => EndpointDevice.SMM,
                MotorModuleType.Double => EndpointDevice.DMM,
                _ => throw new NotSupportedException($"Motor module type: {motorModuleType} is not supported"),
            };
    }
}
