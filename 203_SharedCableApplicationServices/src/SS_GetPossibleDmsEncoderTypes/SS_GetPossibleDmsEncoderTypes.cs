/*
 * Returns the encoder types that can be chosen for a direct measuring system on the selected
 * converter. JobFunction validates the input, then CollectEncoderTypes builds the list: None
 * first, DriveCLiQ when the encoder evaluation allows it, then the types a
 * SignalConnectionProvider reads through the database adapter. The request runs at Normal task
 * priority, while the two connection variant services run at High.
 */
using Shared.Cable.DomainModel.Connections;
using Shared.Cable.DomainServices;
using Shared.Cable.DomainServices.Interfaces;
using Shared.Cable.DomainServices.Interfaces.Database;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.DomainModel.Commons.Enums;
using System.Threading;

namespace Shared.Cable.ApplicationServices.SS_GetPossibleDmsEncoderTypes
{
    /// <summary>
    /// - Application service to determine all possible encoder types for a DMS converter.
    /// </summary>
    public class SS_GetPossibleDmsEncoderTypes : ServiceBase<GetPossibleDmsEncoderTypesInput, GetPossibleDmsEncoderTypesResult>, ISS_GetPossibleDmsEncoderTypes
    {
        private const int MaxRequestTableSize = 50;

        private readonly IDBAdapterForCables _dbAdapterForCables;

        /// <summary>
        /// - constructor of the application service <see cref="SS_GetPossibleDmsEncoderTypes"/>
        /// </summary>
        public SS_GetPossibleDmsEncoderTypes(
            IServiceInfrastructure serviceInfrastructure,
            IDBAdapterForCables dbAdapterForCables)                       
            : base(serviceInfrastructure, TaskPriority.Normal, MaxRequestTableSize)
        {
            _dbAdapterForCables = dbAdapterForCables;
        }

        protected override GetPossibleDmsEncoderTypesResult JobFunction(GetPossibleDmsEncoderTypesInput input, CancelableProgress<int> progress, CancellationToken cancelToken)
        {
            List<EncoderType> resultEncoderTypes = new List<EncoderType>();
            // Invalid input leaves the list empty, so the result then lacks even None.
            if (CheckInputParameters(input))
            {
                resultEncoderTypes = CollectEncoderTypes(_dbAdapterForCables, input);
            }

            // Cancellation is checked only once the collection has finished, so a cancel that
            // arrives during the database read still ends in an OperationCanceledException instead
            // of a result.
            cancelToken.ThrowIfCancellationRequested();
            return new GetPossibleDmsEncoderTypesResult(resultEncoderTypes);
        }

        internal static List<EncoderType> CollectEncoderTypes(IDBAdapterForCables dbAdapter, GetPossibleDmsEncoderTypesInput input)
        {
            // Example: with DRIVE-CLiQ allowed and the provider returning one type X, the result
            // is None, DriveCLiQ, X; entries are appended in that order without removing
            // duplicates.
            List<EncoderType> resultEncoderTypes = new List<EncoderType> { EncoderType.None };
            if (input.EncoderEvaluation.DriveCliqEncoderAllowed())
            {
                resultEncoderTypes.Add(EncoderType.DriveCLiQ);
            }

            // The motor argument is null; only the converter selection is given to the provider.
            SignalConnectionProvider connectionsProvider = new SignalConnectionProvider(dbAdapter, null, input.SelectionInfoConverter);
            resultEncoderTypes.AddRange(connectionsProvider.GetDmsEncoderTypes());
            return resultEncoderTypes;
        }

        private bool CheckInputParameters(GetPossibleDmsEncoderTypesInput? input)
        {
            // A missing input or converter selection, or a converter with no product chosen, fails
            // the check.
            if (input?.SelectionInfoConverter is null)
            {
                return false;
            }

            if (!input.SelectionInfoConverter.IsProductSelected())
            {
                return false;
            }

            return true;
        }
    }
}
