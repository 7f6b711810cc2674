using System;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Common.DomainServices.Commons.Extensions
{
    public static class LineModuleExtensions
    {
        /// <summary>
        /// Converts the given <paramref name="lineModuleType" /> to corresponding <see cref="EndpointDevice"/> instance.
        /// </summary>
        /// <param name="lineModuleType">The line module type to convert.</param>
        /// <returns>The corresponding <see cref="EndpointDevice"/> to the given <paramref name="lineModuleType" />.</returns>
        public static EndpointDevice ToEndpointDevice(this LineModule lineModuleType) =>
            lineModuleType switch
            {
                LineModule.Active => EndpointDevice.ALM,
                LineModule.Smart => EndpointDevice.SLM,
                LineModule.Basic => EndpointDevice.BLM,
                _ => throw new NotSupportedException($"Line module type: {lineModuleType} is not supported"),
            };
    }
}
