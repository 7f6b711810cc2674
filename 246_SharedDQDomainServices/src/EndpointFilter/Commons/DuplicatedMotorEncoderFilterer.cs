/*
 * Removes, in place, one sensor-module motor encoder from each group of endpoints that also holds
 * a motor, as a pipe stage run on the shared endpoint set. HandleRequest subtracts the encoders
 * picked by GetDuplicatedMotorEncoders from the set it was given.
 */
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.Pipeline;
using Shared.Common.DomainServices.Commons.Extensions;

namespace Shared.DQ.DomainServices.EndpointFilter.Commons
{
    public sealed class DuplicatedMotorEncoderFilterer : PipeBase<HashSet<DriveCliqEndpoint?>>
    {
        #region Protected Methods

        protected override void HandleRequest(HashSet<DriveCliqEndpoint?> input)
        {
            if (input == null)
            {
                return;
            }
            var duplicatedMotorEncoders = GetDuplicatedMotorEncoders(input);
            input.ExceptWith(duplicatedMotorEncoders);
        }
        #endregion

        #region Private methods

        private static IEnumerable<DriveCliqEndpoint?> GetDuplicatedMotorEncoders(IEnumerable<DriveCliqEndpoint?> endpoints)
        {
            // Endpoints without GroupingInfo share the null key and form one group. Only the first
            // matching encoder per group is picked: a group of a motor and encoders E1 and E2
            // loses E1 and keeps E2.
            return endpoints
                .GroupBy(e => e!.GroupingInfo?.GroupId)
                .Where(group => group.Any(e => e!.EndpointDevice.IsMotor()) && group.Any(e => e!.EndpointDevice.IsSensorModule() && e!.IsMotorEncoder()))
                .Select(group => group.First(e => e!.EndpointDevice.IsSensorModule() && e!.IsMotorEncoder()));
        }
        #endregion
    }
}
