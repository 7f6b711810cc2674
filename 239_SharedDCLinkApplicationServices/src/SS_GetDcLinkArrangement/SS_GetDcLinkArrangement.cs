/*
 * Arranges DC-Link components by delegating to a DcLinkObjectsArranger built once from the
 * injected item factory. Input that is null, lacks item inputs or DC-Link data, or is marked
 * invalid gives an empty arrangement flagged as not a system arrangement. Otherwise the arranger's
 * arrangement and its system flag are returned unchanged.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;
using Shared.DCLink.DomainModel.Arrangement;
using Shared.DCLink.DomainServices.Arrangement;

namespace Shared.DCLink.ApplicationServices.SS_GetDcLinkArrangement
{
    /// <summary>
    /// Service for getting DC-Link Arrangement.
    /// </summary>
    public sealed class SS_GetDcLinkArrangement : ServiceBase<GetDcLinkArrangementInput, GetDcLinkArrangementResult>, ISS_GetDcLinkArrangement
    {
        private const int MaxRequestTableSize = 10;
        /// <summary>
        /// Created in the constructor and shared by every job run on this service instance.
        /// </summary>
        private readonly DcLinkObjectsArranger _arranger;

        /// <inheritdoc />
        public SS_GetDcLinkArrangement(IServiceInfrastructure serviceInfrastructure, IArrangementItemFactory itemFactory)
            : base(serviceInfrastructure, TaskPriority.High, MaxRequestTableSize)
        {
            _arranger = new DcLinkObjectsArranger(itemFactory);
        }

        /// <inheritdoc />
        protected override GetDcLinkArrangementResult JobFunction(GetDcLinkArrangementInput input, CancelableProgress<int> progress, CancellationToken cancelToken)
        {
            if (input is null || !CheckInputParameters(input))
            {
                // Array.Empty returns a shared zero-length array, so a rejected request allocates
                // no rows.
                return new GetDcLinkArrangementResult(Array.Empty<IReadOnlyList<ArrangementItem>>(), false);
            }

            cancelToken.ThrowIfCancellationRequested();

            var (arrangement, isSystemArrangement) = _arranger.Arrange(input);

            return new GetDcLinkArrangementResult(arrangement, isSystemArrangement);
        }

        private static bool CheckInputParameters(GetDcLinkArrangementInput input)
        {
            // All three conditions must hold. For example, with IsDcLinkValid false, the request
            // is rejected even when items and data are present.
            if (input.ArrangementItemInputs is null || input.DataForDcLink is null || !input.IsDcLinkValid)
            {
                return false;
            }

            return true;
        }
    }
}
