/*
 * Drops encoders beyond the per-axis encoder limit from the shared endpoint set. The limit is read
 * through the control electronics database adapter using the main control unit's order number.
 * Each axis's encoder list is then cut to that count, and the surplus is removed from the set.
 */
using Shared.CE.DomainServices.Interfaces.Database;
using Shared.Converter.DomainModel.FrequencyConverter;
using Shared.DQ.DomainServices.Extensions;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainServices.Commons.Pipeline;

namespace Shared.DQ.DomainServices.EndpointFilter.SinamicsS120
{
    public sealed class EncodersAboveLimitFilterer : PipeBase<HashSet<DriveCliqEndpoint?>>
    {
        #region Private fields
        private readonly IDBAdapterForControlElectronics _ceDbAdapter;
        #endregion

        #region Constructors
        public EncodersAboveLimitFilterer(IDBAdapterForControlElectronics ceDbAdapter)
        {
            this._ceDbAdapter = ceDbAdapter;
        }
        #endregion

        #region Protected Methods

        protected override void HandleRequest(HashSet<DriveCliqEndpoint?> input)
        {
            if (input == null)
            {
                return;
            }
            var encodersAboveLimit = GetEncodersAboveMaxEncoderLimit(input);
            input.ExceptWith(encodersAboveLimit);
        }
        #endregion

        #region Private Methods

        private IEnumerable<DriveCliqEndpoint?> GetEncodersAboveMaxEncoderLimit(IEnumerable<DriveCliqEndpoint?> endpoints)
        {
            var mainControlUnit = endpoints.GetMainControlUnit();
            var orderNumber = mainControlUnit!.OrderNumber;

            var maxEncoderCounts = _ceDbAdapter.GetMaxEncoderCount(orderNumber, string.Empty);

            return endpoints.GetAxisEncoderInfos().SelectMany(x =>
            {
                var motorEncoders = x.GetEncoders();
                // Encoders up to the limit are kept in the order GetEncoders returns them, and
                // only those after it are removed. With EncoderPerAxis 2 and an axis of three
                // encoders, motorEncoders[2..] yields just the third one.
                if (motorEncoders.Length <= maxEncoderCounts.EncoderPerAxis)
                {
                    return Array.Empty<DriveCliqEndpoint>();
                }
                return motorEncoders[maxEncoderCounts.EncoderPerAxis..];
            });
        }
        #endregion
    }
}
