using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.Enums;
using System;
using System.Collections.Generic;
using System.Linq;


namespace Shared.DQ.DomainModel
{
    /// <summary>
    /// Fixed limits and load weights for planning and checking the bus topology of drive
    /// components.
    /// </summary>
    public static class TopologyDataProvider
    {
        public const int MaxEndpointCount = 24;
        public const int MaxEndpointCountPerLine = 14;
        public const int MaxHubCount = 8;

        /// <summary>
        /// Upper bound on endpoints with extended or advanced safety in one topology.
        /// </summary>
        public const int MaxExtendedOrAdvancedSafetyCount = 4;

        /// <summary>
        /// Performance weight assigned to a regular endpoint.
        /// </summary>
        public const int EndpointDefaultWeight = 1;

        /// <summary>
        /// Performance weight assigned to high-performance connection frames.
        /// </summary>
        public const int EndpointDoubleWeight = 2;

        /// <summary>
        /// Maximum allowed <see cref="EndpointDevice.TM54FDevice"/>
        /// entries per <see cref="LineModule"/>.
        /// </summary>
        public const int MaxHighPerformanceTMPerLine = 2;

        /// <summary>
        /// Maximum aggregated <see cref="EndpointDevice.TM54FDevice"/> remote
        /// axis count across the whole topology.
        /// </summary>
        public const int GlobalHighPerformanceTMLimit = 3;

        /// <summary>
        /// Determines the performance weight of the specified endpoint.
        /// </summary>
        public static int GetWeightedEndpointValue(DriveCliqEndpoint? endpoint)
        {
            // A missing endpoint adds no load, so callers can sum weights over sparse slots.
            if (endpoint == null)
            {
                return 0;
            }

            // A combi line module counts its internal axes plus one for the external connection
            // frame, so a value of 3 yields a weight of 4. Without the stored axis count it falls
            // through to the set lookup below.
            if (endpoint.EndpointDevice.IsLineModule() &&
                endpoint.TypeOfConstruction.IsCombi() &&
                endpoint.AdditionalProps.TryGet(EndpointProperties.MaxInternalAxisCount, out int maxInternalAxisCount))
            {
                // Add one extra slot for the external connection frame endpoint of combi LM.
                return maxInternalAxisCount + 1;
            }
            else if (_doubleWeightedEndpoints.Contains(endpoint.EndpointDevice))
            {
                return EndpointDoubleWeight;
            }
            else
            {
                return EndpointDefaultWeight;
            }
        }

        /// <summary>
        /// Devices that occupy two weight units each. Anything not listed weighs one.
        /// </summary>
        private static readonly HashSet<EndpointDevice> _doubleWeightedEndpoints =
        [
            EndpointDevice.DMM,
            EndpointDevice.S210,
            EndpointDevice.DMC20,
            EndpointDevice.TM54F,
            EndpointDevice.TM15_DIDO,
        ];
    }
}
