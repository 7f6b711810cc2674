/*
 * Extension methods that read DRIVE-CLiQ endpoints: whether two endpoints belong to the same
 * group, which axes an endpoint serves, and what kind of encoder or module it is. AreInSameGroup
 * uses GetAxes to match one endpoint's group id against the axes of a motor module or frequency
 * converter.
 */
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.DriveCliq.Dto;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Common.DomainServices.Commons.Extensions
{
    public static class DriveCliqEndpointExtensions
    {
        /// <summary>
        /// A null endpoint, or a missing group id on either side, gives false. When x is a motor
        /// module or frequency converter, y matches if its group id is among x's axes. y is checked
        /// the same way only when x is not such a device. Otherwise the two group ids must be
        /// equal. A null axes result counts as no match because of the == true test.
        /// </summary>
        public static bool AreInSameGroup(this DriveCliqEndpoint x, DriveCliqEndpoint y)
        {
            if (x == null ||
                y == null ||
                x.GroupingInfo?.GroupId == null ||
                y.GroupingInfo?.GroupId == null)
            {
                return false;
            }

            if (x.EndpointDevice.IsMotorModuleOrFrequencyConverter())
            {
                return x.GetAxes()?.Contains(y.GroupingInfo.GroupId) == true;
            }

            if (y.EndpointDevice.IsMotorModuleOrFrequencyConverter())
            {
                return y.GetAxes()?.Contains(x.GroupingInfo.GroupId) == true;
            }

            return x.GroupingInfo.GroupId == y.GroupingInfo.GroupId;
        }

        /// <summary>
        /// Prefers the Axes property. If it is absent, a single Axis property is wrapped in a new
        /// AxesForDriveCliq. With neither property, the result is null.
        /// </summary>
        public static AxesForDriveCliq GetAxes(this DriveCliqEndpoint endpoint)
        {
            if (endpoint == null)
            {
                return null;
            }

            var axes = endpoint.AdditionalProps.GetOrDefault<AxesForDriveCliq>(EndpointProperties.Axes);

            if (axes == null)
            {
                var axis = endpoint.AdditionalProps.GetOrDefault<AxisForDriveCliq>(EndpointProperties.Axis);

                axes = axis != null ? new AxesForDriveCliq(axis) : null;
            }

            return axes;
        }

        public static bool IsMotorEncoder(this DriveCliqEndpoint endpoint)
        {
            if (endpoint == null)
            {
                return false;
            }

            return endpoint.AdditionalProps.GetOrDefault<DriveCliqEncoderType>(EndpointProperties.EncoderType) == DriveCliqEncoderType.MotorEncoder;
        }

        public static bool IsDms(this DriveCliqEndpoint endpoint)
        {
            if (endpoint == null)
            {
                return false;
            }

            return endpoint.AdditionalProps.GetOrDefault<DriveCliqEncoderType>(EndpointProperties.EncoderType).IsDms();
        }

        public static bool IsTerminalModule(this DriveCliqEndpoint endpoint)
        {
            if (endpoint == null)
            {
                return false;
            }

            return endpoint.EndpointDevice.GetDeviceType() == EndpointDeviceType.TerminalModule;
        }

        public static bool IsCombiLineModule(this DriveCliqEndpoint endpoint)
        {
            if (endpoint == null)
            {
                return false;
            }

            return endpoint.EndpointDevice.IsLineModule() &&
                   endpoint.TypeOfConstruction.IsCombi();
        }
    }
}
