/*
 * Runs the power cable length check as a scheduled service job at high priority. JobFunction
 * validates the input and reads whether the base power cable is shielded. It then gets the offset
 * per cable extension and sums the selected part lengths together with their count. When a motor
 * is selected it adds that motor's cable tail, then passes sum and count to LengthChecker. The
 * checker's verdict, permissible length and effective length are returned together with the list
 * of part lengths. The database adapter from the constructor is the only state, and every lookup
 * and helper in a job uses it.
 */
using Shared.Cable.ApplicationServices.Common;
using Shared.Cable.DomainModel;
using Shared.Cable.DomainServices;
using Shared.Cable.DomainServices.Interfaces.Database;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;
using Shared.Common.DomainModel.Commons.Enums;
using Siemens.Sizer.Significance;
using System;
using System.Collections.Generic;
using System.Threading;

namespace Shared.Cable.ApplicationServices.SS_GetPowerConnectionLengthCheckDetails
{
    // SS = "Software Service"
    // Do not make the namespace dependent on the version, as Siemens.Sizer.Shared.Cable.ApplicationServices should not differ in versions
    // when having only unmodified dependencies to other assemblies.

    public class SS_GetPowerConnectionLengthCheckDetails : ServiceBase<GetPowerConnectionLengthCheckDetailsInput, GetPowerConnectionLengthCheckDetailsResult>, ISS_GetPowerConnectionLengthCheckDetails
    {
        /// <summary>
        /// Passed to the base class as its request cache size. This service keeps at most 5 entries
        /// there.
        /// </summary>
        private const int MaxRequestTableSize = 5;
        private readonly IDBAdapterForCables _dbAdapterForCables;

        public SS_GetPowerConnectionLengthCheckDetails(
            IServiceInfrastructure serviceInfrastructure,
            IDBAdapterForCables dbAdapterForCables) :
            base(
                serviceInfrastructure,
                taskPriority: TaskPriority.High,
                maxRequestCacheSize: MaxRequestTableSize)
        {
            _dbAdapterForCables = dbAdapterForCables;
        }

        protected override GetPowerConnectionLengthCheckDetailsResult JobFunction(GetPowerConnectionLengthCheckDetailsInput input, CancelableProgress<int> progress, CancellationToken cancelToken)
        {
            if (CheckInputParameters(input))
            {
                // When GetBasePowerCable yields null, for example for an empty order number, the
                // check assumes a shielded cable.
                var isBasePowerCableShielded = GetBasePowerCable(input.ConnectionLengthInfos.BasicCable.CableOrderNumber)?.IsShielded ?? true;
                cancelToken.ThrowIfCancellationRequested();

                // The same offset is used twice: by the accumulator when summing lengths and by
                // LengthChecker when judging them.
                var offsetPerCableExtension = PowerCableInfoProvider.GetOffsetPerCableExtension(
                    input.ConnectionLengthInfos.BasicCable.CableOrderNumber,
                   input.SelectedProductInfoAtCableEnds.SelectionInfoConverter,
                   _dbAdapterForCables);

                // SumUpSelectedLengths fills this list, and the cable tail below may add to it. It
                // is returned as selectedCableLengths, in the order the entries were added.
                var cableLengthsDetails = new List<(CableVariant, SZDouble)>();
                // The sum feeds both the physical length and the checker. The count is passed only
                // to the checker.
                var (sumOfSelectedLengths, countOfSelectedLengths) = SumUpSelectedLengths(input.ConnectionLengthInfos, cableLengthsDetails, offsetPerCableExtension);

                // Without a selected motor no cable tail is looked up and the sum stays as the
                // accumulator left it.
                if (input.SelectedProductInfoAtCableEnds.SelectionInfoMotor != null)
                {
                    var powerConnectionInfo = new PowerConnectionInfoProvider(_dbAdapterForCables, input.SelectedProductInfoAtCableEnds.SelectionInfoMotor)
                        .GetPowerConnectionInfo();
                    var mtCableTailLength = powerConnectionInfo.CableTailLength;
                    // Only a tail above zero is taken, compared through Compare.Double, so a zero
                    // tail adds nothing to the sum or the list. Example: parts summing to 20 with
                    // a tail of 0.5 give a physical length of 20.5.
                    if (Compare.Double.IsGreater(mtCableTailLength, 0d))
                    {
                        sumOfSelectedLengths += mtCableTailLength;
                        cableLengthsDetails.Add((CableVariant.CableTail, new SZDouble(mtCableTailLength)));
                    }
                }

                // The tail is in the sum but not in countOfSelectedLengths, so the checker does
                // not see it as an extra part.
                var (validationResult, recBasicCableLength, maxPermissibleLength) = new LengthChecker(
                    input.PermissibleCableLengthProvider,
                    isBasePowerCableShielded,
                    offsetPerCableExtension)
                    .CheckCable(sumOfSelectedLengths, countOfSelectedLengths);

                // physicalLength is the raw sum, including any tail. effectiveLength is the basic
                // cable length the checker recommends.
                return new GetPowerConnectionLengthCheckDetailsResult(
                    new LengthCheckResult(
                        permissibleCableLength: maxPermissibleLength,
                        selectedCableLengths: cableLengthsDetails,
                        physicalLength: sumOfSelectedLengths,
                        effectiveLength: recBasicCableLength,
                        checkResult: validationResult));
            }

            cancelToken.ThrowIfCancellationRequested();
            return new GetPowerConnectionLengthCheckDetailsResult(null);
        }

        /// <summary>
        /// Throws ArgumentNullException when the input or its permissible length provider is
        /// missing, and returns true otherwise. NotNullWhen(true) lets the compiler treat input as
        /// non-null after a true result.
        /// </summary>
        internal bool CheckInputParameters([System.Diagnostics.CodeAnalysis.NotNullWhen(true)]GetPowerConnectionLengthCheckDetailsInput? input)
        {
            if (input?.PermissibleCableLengthProvider == null)
            {
                throw new ArgumentNullException(nameof(input));
            }

            return true;
        }

        private (double sumOfSelectedLengths, int countOfSelectedLengths) SumUpSelectedLengths(
            ConnectionLengthInfos connectionLengthInfos,
            List<(CableVariant, SZDouble)> cableLengthsDetails,
            double offsetPerCableExtension)
        {
            // Each call builds a new accumulator over a power cable data provider, and both use
            // this service's database adapter.
            return new SelectedLengthsAccumulator(
                new DomainServices.CableGeneralDataProvider.PowerCableGeneralDataProvider(_dbAdapterForCables),
                offsetPerCableExtension)
                .SumUpSelectedLengths(connectionLengthInfos, cableLengthsDetails);
        }

        /// <summary>
        /// Returns null for a null or empty order number without querying the database. Otherwise
        /// it returns whatever the adapter finds.
        /// </summary>
        internal BasePowerCable? GetBasePowerCable(string orderNumber)
        {
            if (string.IsNullOrEmpty(orderNumber))
            {
                return null;
            }

            return _dbAdapterForCables.GetBasePowerCableFromOrderNumber(orderNumber);
        }
    }
}
