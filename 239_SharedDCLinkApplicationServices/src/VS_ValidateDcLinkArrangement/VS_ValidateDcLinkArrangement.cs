/*
 * Arranges DC-link items and validates the arrangement as a queued service job. The job first
 * requires input, limits, item inputs and DC-link data to be present, and otherwise returns an
 * empty result. The arranger built from the injected item factory then places the items into rows.
 * Those rows, the limits and the ordered bridge-pack count go through a validation pipeline. The
 * returned result holds the pipeline's dimension result, flags and values together with the
 * arrangement.
 */
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainServices.Commons.Pipeline;
using Shared.DCLink.DomainModel.Arrangement;
using Shared.DCLink.DomainServices.Arrangement;
using Shared.DCLink.DomainServices.Arrangement.Validation;
using Shared.DCLink.DomainServices.Helpers;
using System.Collections.Generic;
using System.Threading;

namespace Shared.DCLink.ApplicationServices.VS_ValidateDcLinkArrangement
{
    public sealed class VS_ValidateDcLinkArrangement
        : ServiceBase<ValidateDcLinkArrangementInput, ValidateDcLinkArrangementResult>, IVS_ValidateDcLinkArrangement
    {
        private const int MaxRequestTableSize = 25;

        /// <summary>
        /// Built once in the constructor and reused by every job this service instance runs.
        /// </summary>
        private readonly DcLinkObjectsArranger _arranger;

        public VS_ValidateDcLinkArrangement(IServiceInfrastructure serviceInfrastructure, IArrangementItemFactory itemFactory)
        : base(serviceInfrastructure, TaskPriority.Normal, MaxRequestTableSize) => _arranger = new DcLinkObjectsArranger(itemFactory);

        protected override ValidateDcLinkArrangementResult JobFunction(ValidateDcLinkArrangementInput input, CancelableProgress<int> progress, CancellationToken cancelToken)
        {
            // Null input and missing required parts both give the default result rather than an
            // exception.
            if (input is null || !CheckInputParameters(input))
                return new ValidateDcLinkArrangementResult();

            // Cancellation is checked only before arranging, so arrangement and validation are not
            // interrupted once started.
            cancelToken.ThrowIfCancellationRequested();

            // Only the arranged rows are kept from the arrange result; each inner list is one row
            // of items.
            var arrangementResult = _arranger.Arrange(input).ArrangedItems;

            var validationResult = ValidateArrangement(input.Limits, arrangementResult, input.OrderedDCLinkBridgesPackCount);

            return new ValidateDcLinkArrangementResult(validationResult.DimensionValidationResult, 
                                                       validationResult.ValidationFlags,
                                                       arrangementResult,
                                                       validationResult.ValidationValues);
        }

        private static ArrangementValidationPipeResult ValidateArrangement
            (ProductDimensions limits, IReadOnlyList<IReadOnlyList<ArrangementItem>> arrangedItems, int ordered)
        {
            // The pipeline takes a single object, so limits, rows and ordered count are bundled
            // here.
            var input = new ArrangementValidationPipeInput(limits, arrangedItems, ordered);

            // The pipeline starts from an empty result and applies the four listed checks, and the
            // returned object is the combined outcome.
            return new Pipeline<ArrangementValidationPipeInput, ArrangementValidationPipeResult>()
                   .SetInitialForResult(new ArrangementValidationPipeResult())
                   .Pipes(new CheckArrangementCalculations(),
                          new CheckClearancePosition(),
                          new CheckDeviceConnectability(),
                          new CheckOrderedAndNeededBridgesPackCount())
                   .GetResultFor(input);
        }

        /// <summary>
        /// Only null is rejected; an empty item sequence passes, and OrderInfo is not checked.
        /// </summary>
        private static bool CheckInputParameters(ValidateDcLinkArrangementInput input) =>
            input.Limits is not null && 
            input.ArrangementItemInputs is not null &&
            input.DataForDcLink is not null;
    }
}
