/*
 * Finds signal cables for a list of basic cable order numbers and sizes them to a selected length,
 * as a scheduled service job at normal priority. Each order number is looked up in the database,
 * and every cable found keeps the order number it came from. Cables whose fixed length or maximum
 * variable length is shorter than the selected length are dropped. Variable-length cables are then
 * length-coded, and those the coder cannot fit are dropped too. The survivors are returned sorted.
 */
using Shared.Cable.ApplicationServices.Common;
using Shared.Cable.DomainModel;
using Shared.Cable.DomainServices;
using Shared.Cable.DomainServices.Interfaces.Database;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;
using Siemens.Sizer.Significance;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Shared.Cable.ApplicationServices.SS_GetSignalCables
{
    // SS = "Software Service"
    // Do not make the namespace dependent on the version, as Siemens.Sizer.Shared.Cable.ApplicationServices should not differ in versions
    // when having only unmodified dependencies to other assemblies.

    public class SS_GetSignalCables : ServiceBase<GetSignalCablesInput, GetSignalCablesResult>, ISS_GetSignalCables
    {
        /// <summary>
        /// Passed to the base class as its request cache size of 50.
        /// </summary>
        private const int MaxRequestTableSize = 50;

        private IDBAdapterForCables DbAdapterForCables { get; }

        public SS_GetSignalCables(
            IServiceInfrastructure serviceInfrastructure,
            IDBAdapterForCables dbAdapterForCables) :
            base(
                serviceInfrastructure,
                taskPriority: TaskPriority.Normal,
                maxRequestCacheSize: MaxRequestTableSize)
        {
            DbAdapterForCables = dbAdapterForCables;
        }

        protected override GetSignalCablesResult JobFunction(GetSignalCablesInput input, CancelableProgress<int> progress, CancellationToken cancelToken)
        {
            // Returned both for rejected input and when no order number finds any cable. In both
            // cases areCablesAvailable is false.
            var emptyResult = new GetSignalCablesResult(areCablesAvailable: false, signalCables: new List<SignalCable4Dim>());

            if (!CheckInputParameters(input))
            {
                return emptyResult;
            }

		    // Each pair keeps the requested order number together with the database cable it
		    // produced. The order number later becomes refInputOrderNumber of the result.
		    var originalCablesWithTheirInputOrderNumbers = new List<Tuple<string, BaseSignalCable>>();
            foreach (var possibleCableOrderNumber in input.PossibleBasicCableOrderNumbers)
            {
                var signalCablesFromDb = DbAdapterForCables.GetSignalCablesFromOrderNumber(possibleCableOrderNumber);
                // An order number with no database entry is skipped, and the remaining numbers are
                // still looked up.
                if (signalCablesFromDb == null)
                {
                    continue;
                }

                foreach (var signalCableFromDb in signalCablesFromDb)
                {
                    originalCablesWithTheirInputOrderNumbers.Add(new Tuple<string, BaseSignalCable>(possibleCableOrderNumber, signalCableFromDb));
                }
            }

            cancelToken.ThrowIfCancellationRequested();

            // Only when no order number found anything is the result flagged as unavailable.
            // Cables that are found but do not fit still give true below.
            if (!originalCablesWithTheirInputOrderNumbers.Any())
            {
                return emptyResult;
            }

            // Filtering by length comes first, so the coder below only sees cables long enough for
            // the selection.
            var cablesWithLengthsThatFit = ReduceSignalCablesByFittingSelectedLength(originalCablesWithTheirInputOrderNumbers, input.SelectedCableLength);
            var signalCables = GetFittingSignalCables(cablesWithLengthsThatFit, input.SelectedCableLength);

            cancelToken.ThrowIfCancellationRequested();

            return new GetSignalCablesResult(
                areCablesAvailable: true,
                signalCables: signalCables);
        }

        /// <summary>
        /// Turns database cables into SignalCable4Dim. Fixed-length cables are taken as they are.
        /// Variable-length ones go through CableLengthCoder and are kept only when it finds a
        /// fitting length for the selected value.
        /// </summary>
        internal static List<SignalCable4Dim> GetFittingSignalCables(
            List<Tuple<string, BaseSignalCable>> cablesFromDb,
            double selectedLength)
        {
            var signalCablesWithDetails = new List<SignalCable4Dim>(capacity: cablesFromDb.Count);

            foreach (var tuple in cablesFromDb)
            {
                var cableFromDb = tuple.Item2;

                // A fixed length wins: such a cable is taken as is, and the coder is not
                // consulted.
                if (cableFromDb.GeneralData.FixLength.HasValue)
                {
                    signalCablesWithDetails.Add(SignalCable4Dim.CreateFromBaseSignalCableWithFixedLength(cableFromDb, tuple.Item1));
                    continue;
                }

                // The null-forgiving reads assume every variable-length cable has minimum, maximum
                // and step width set. The filter before this only guarantees the maximum.
                var cableLengthCoder = new CableLengthCoder(
                    orderNumber: cableFromDb.OrderNumber,
                    minLength: cableFromDb.GeneralData.VarLengthMin!.Value.Value,
                    maxLength: cableFromDb.GeneralData.VarLengthMax!.Value.Value,
                    stepWidth: cableFromDb.GeneralData.VarLengthStepWidth!.Value.Value);

                // On success the coder gives back an order number with the length encoded and the
                // length it actually chose. That length may differ from the selected one.
                if (!cableLengthCoder.TryCodeLength(selectedLength, out var orderNumberWithLengthCoded, out var lenThatFits))
                {
                    // Length cannot not be fitted, just ignore the entry.
                    continue;
                }

                signalCablesWithDetails.Add(SignalCable4Dim.CreateFromBaseSignalCableWithVarLength(
                    cableFromDb,
                    orderNumberWithLengthCoded,
                    lenThatFits,
                    tuple.Item1));
            }

            // Sorts by manufacturer name descending, then speed-connect cables first (true sorts
            // above false when descending). After that come ascending pre-assembly type, length,
            // non-trailable before trailable, cores description and order number. Example: two
            // cables from the same manufacturer, both speed-connect and of the same pre-assembly
            // type, with lengths 5 and 10, come out as 5 then 10.
            signalCablesWithDetails = signalCablesWithDetails
                .OrderByDescending(x => x.Cable4DimCommon.ManufacturerName)
                .ThenByDescending(x => x.Cable4DimCommon.IsSpeedConnect)
                .ThenBy(x => x.Cable4DimCommon.PreAssembling)
                .ThenBy(x => x.Cable4DimCommon.Length)
                .ThenBy(x => x.Cable4DimCommon.IsTrailable)
                .ThenBy(x => x.Cable4DimCommon.DescriptionCores)
                .ThenBy(x => x.Cable4DimCommon.OrderNumber)
                .ToList();

            return signalCablesWithDetails;
        }

        /// <summary>
        /// Keeps fixed-length cables whose length is at least the selected length, and
        /// variable-length cables whose maximum is at least it. Variable cables without a maximum
        /// are dropped. All fixed ones come before all variable ones. Example: for a selection of
        /// 10, a fixed 5 is dropped, a fixed 15 is kept and a variable cable with maximum 25 is
        /// kept.
        /// </summary>
        internal static List<Tuple<string, BaseSignalCable>> ReduceSignalCablesByFittingSelectedLength(
            List<Tuple<string, BaseSignalCable>> originalList,
            double selectedLength)
        {
            var reducedList = originalList
                .Where(x => x.Item2.GeneralData.FixLength.HasValue)
                .Where(x => Compare.Double.IsGreaterOrEqual(x.Item2.GeneralData.FixLength!.Value.Value, selectedLength))
                .ToList();

            reducedList.AddRange(originalList
                .Where(x => !x.Item2.GeneralData.FixLength.HasValue)
                .Where(x => x.Item2.GeneralData.VarLengthMax.HasValue)
                .Where(x => Compare.Double.IsGreaterOrEqual(x.Item2.GeneralData.VarLengthMax!.Value.Value, selectedLength))
                .ToList());

            return reducedList;
        }

        /// <summary>
        /// Rejects a null input, a null order number list and an empty one. A false result sends
        /// JobFunction straight to its empty result.
        /// </summary>
        internal static bool CheckInputParameters([System.Diagnostics.CodeAnalysis.NotNullWhen(true)] GetSignalCablesInput? input)
        {
            if (input?.PossibleBasicCableOrderNumbers == null)
            {
                return false;
            }

            if (input.PossibleBasicCableOrderNumbers.Count == 0)
            {
                return false;
            }

            return true;
        }
    }
}
