/*
 * Finds basic power cables for a set of candidate order numbers and a selected length, keeping
 * those that pass a current check and match the motor's star/delta connection. The service first
 * gathers database cables for every candidate order number, remembering which number produced each
 * one. It then filters by length, runs the current checker and the connection test, codes variable
 * lengths and sorts the survivors. The result also carries a flag telling whether the database
 * returned any candidate at all.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Shared.Cable.ApplicationServices.Common;
using Shared.Cable.DomainModel;
using Shared.Cable.DomainServices;
using Shared.Cable.DomainServices.Interfaces;
using Shared.Cable.DomainServices.Interfaces.Database;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel.Enums;
using Siemens.Sizer.Significance.Compare;
using Double = Siemens.Sizer.Significance.Compare.Double;

namespace Shared.Cable.ApplicationServices.SS_GetBasicPowerCables
{
    public class GetBasicPowerCablesResult : EqualityComparerBase<GetBasicPowerCablesResult>, ICloneable<GetBasicPowerCablesResult>
    {
        /// <summary>
        /// False when the input is invalid or no candidate order number yields any database cable.
        /// True otherwise, even when every cable is later filtered out and BasicPowerCables is
        /// empty.
        /// </summary>
        public bool AreCablesAvailableInDatabase { get; }

        public IEnumerable<BasicPowerCable4Dim> BasicPowerCables { get; }

        public GetBasicPowerCablesResult(bool areCablesAvailable, IEnumerable<BasicPowerCable4Dim> basicPowerCables)
        {
            AreCablesAvailableInDatabase = areCablesAvailable;
            BasicPowerCables = basicPowerCables;
        }

        public GetBasicPowerCablesResult Clone()
        {
            return new GetBasicPowerCablesResult(AreCablesAvailableInDatabase,
                                                 BasicPowerCables.CloneEnumerable());
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;

            return obj is GetBasicPowerCablesResult x &&
                   AreCablesAvailableInDatabase == x.AreCablesAvailableInDatabase &&
                   BasicPowerCables.SequenceEqualSafe(x.BasicPowerCables);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(AreCablesAvailableInDatabase,
                                    BasicPowerCables.GetEnumerableHashCode());
        }
    }

    public class SS_GetBasicPowerCables : ServiceBase<GetBasicPowerCablesInput, GetBasicPowerCablesResult>,
                                          ISS_GetBasicPowerCables
    {
        private const int MaxRequestTableSize = 50;

        private IDBAdapterForCables DbAdapterForCables { get; }

        public SS_GetBasicPowerCables(IServiceInfrastructure serviceInfrastructure,
                                      IDBAdapterForCables dbAdapterForCables)
            : base(serviceInfrastructure, TaskPriority.Normal, MaxRequestTableSize)
        {
            DbAdapterForCables = dbAdapterForCables;
        }

        /// <summary>
        /// Example: with candidates A and B, where A returns two cables and B returns null, the
        /// collected list holds two (A, cable) pairs.
        /// </summary>
        protected override GetBasicPowerCablesResult JobFunction(GetBasicPowerCablesInput input,
                                                                 CancelableProgress<int> progress,
                                                                 CancellationToken cancelToken)
        {
            var cables = new List<BasicPowerCable4Dim>();

            // Invalid input is reported the same way as an empty database: the flag is false and
            // the list is empty.
            if (!CheckInputParameters(input))
                return new GetBasicPowerCablesResult(false, cables);

            // Each entry pairs the queried candidate order number with one cable it returned, so
            // the created BasicPowerCable4Dim can carry that number.
            var cablesFromDatabase = new List<Tuple<string, BasePowerCable>>();

            foreach (string orderNumber in input.PossibleBasicCableOrderNumbers)
            {
                List<BasePowerCable> compatibleCables = DbAdapterForCables.GetBasePowerCablesFromOrderNumber(orderNumber);
                // A null reply from the adapter counts as no cables for that order number.
                if (compatibleCables != null)
                {
                    foreach (var compatibleCable in compatibleCables)
                    {
                        cablesFromDatabase.Add(new Tuple<string, BasePowerCable>(orderNumber, compatibleCable));
                    }
                }
            }

            cancelToken.ThrowIfCancellationRequested();

            // After validation, this is the only path that reports the flag as false.
            if (!cablesFromDatabase.Any())
                return new GetBasicPowerCablesResult(false, cables);

            List<Tuple<string, BasePowerCable>> reducedCables = ReducePowerCablesByFittingSelectedLength(cablesFromDatabase,
                                                                                                         input.SelectedCableLength);

            // The motor connection is read once and used for the star/delta test of every cable.
            Connection motorConnection = input.SelectedMotorInfo.GetMotorConnection();

            cables = GetFittingPowerCables(reducedCables,
                                           input.CurrentChecker,
                                           input.SelectedCableLength,
                                           motorConnection,
                                           cancelToken);

            // Cables without a manufacturer name come first, then speed-connect ones. After that
            // the order is ascending by preassembly, derated maximum continuous current, length,
            // non-trailable before trailable, and finally order number. Example: two otherwise
            // tied cables with derated currents 20 and 30 come out with 20 first.
            cables = cables.OrderByDescending(x => string.IsNullOrEmpty(x.Cable4DimCommon.ManufacturerName))
                           .ThenByDescending(x => x.Cable4DimCommon.IsSpeedConnect)
                           .ThenBy(x => x.Cable4DimCommon.PreAssembling)
                           .ThenBy(x => x.MaxContCurrentDerated)
                           .ThenBy(x => x.Cable4DimCommon.Length)
                           .ThenBy(x => x.Cable4DimCommon.IsTrailable)
                           .ThenBy(x => x.Cable4DimCommon.OrderNumber)
                           .ToList();

            cancelToken.ThrowIfCancellationRequested();
            return new GetBasicPowerCablesResult(true, cables);
        }

        /// <summary>
        /// Builds the final cables from (order number, cable) pairs, keeping the input order. A
        /// cable is kept only if its current check result is Ok, a derated maximum continuous
        /// current is reported, and its motor-side star/delta connector fits the motor connection.
        /// Fixed-length cables are then taken directly; variable-length ones only if the length
        /// coder accepts the selected length.
        /// </summary>
        internal static List<BasicPowerCable4Dim> GetFittingPowerCables(List<Tuple<string, BasePowerCable>> cablesFromDb,
                                                                        ICurrentChecker currentChecker,
                                                                        double selectedLength,
                                                                        Connection motorConnection,
                                                                        CancellationToken cancelToken)
        {
            var cables = new List<BasicPowerCable4Dim>(cablesFromDb.Count);

            // Without a checker no cable can pass, so the result is empty; JobFunction already
            // rejects this case in CheckInputParameters.
            if (currentChecker == null)
                return cables;

            foreach (var cable in cablesFromDb)
            {
                var dbCable = cable.Item2;

                // Only the first item of the checker's returned tuple is used, and the
                // cancellation token is passed on to the checker.
                CurrentCheckResult currentResult = currentChecker.CheckCurrent(dbCable, cancelToken).Item1;
                if (currentResult.Result == ValidationResult.Ok)
                {
                    // The derated current must be present because it is stored on every cable
                    // created below.
                    if (currentResult.MaxContinuousCableCurrentDerated != null && 
                        PowerCableProductValidation.DoStarDeltaConnectionsFit(motorConnection, dbCable.ConnectorMotorSideStarDelta))
                    {
                        if (dbCable.GeneralData.FixLength != null)
                        {
                            cables.Add(BasicPowerCable4Dim.CreateFromBasePowerCableWithFixedLength(dbCable,
                                                                                                   currentResult.MaxContinuousCableCurrentDerated.Value,
                                                                                                   cable.Item1));
                            // Skips the length coding below, which applies only to variable-length
                            // cables.
                            continue;
                        }

                        var varCableLength = new CableLengthCoder(dbCable.OrderNumber,
                                                                  dbCable.GeneralData.VarLengthMin.Value.Value,
                                                                  dbCable.GeneralData.VarLengthMax.Value.Value,
                                                                  dbCable.GeneralData.VarLengthStepWidth.Value.Value);
                        // If no order number can be coded for the selected length, the cable is
                        // left out.
                        if (varCableLength.TryCodeLength(selectedLength, out string orderNumber, out double length))
                        {
                            cables.Add(BasicPowerCable4Dim.CreateFromBasePowerCableWithVarLength(dbCable,
                                                                                                 orderNumber,
                                                                                                 length,
                                                                                                 currentResult.MaxContinuousCableCurrentDerated.Value,
                                                                                                 cable.Item1));
                        }
                    }
                }
            }

            return cables;
        }

        /// <summary>
        /// Applies the same length filter as the additional-cable service to the cable in each
        /// pair, keeping the queried order number attached. Fixed-length cables that reach the
        /// selected length come first, then variable-length cables whose maximum reaches it.
        /// </summary>
        internal static List<Tuple<string, BasePowerCable>> ReducePowerCablesByFittingSelectedLength(List<Tuple<string, BasePowerCable>> originalList,
                                                                                                     double selectedLength)
        {
            var newList = originalList.Where(x => x.Item2.GeneralData.FixLength != null)
                                      .Where(x => Double.IsGreaterOrEqual(x.Item2.GeneralData.FixLength.Value.Value, selectedLength))
                                      .ToList();

            newList.AddRange(
                originalList.Where(x => x.Item2.GeneralData.FixLength == null)
                            .Where(x => x.Item2.GeneralData.VarLengthMax != null)
                            .Where(x => Double.IsGreaterOrEqual(x.Item2.GeneralData.VarLengthMax.Value.Value, selectedLength)));

            return newList;
        }

        /// <summary>
        /// Requires an input, a current checker and at least one candidate order number. The
        /// selected length and motor info are not checked here.
        /// </summary>
        internal static bool CheckInputParameters(GetBasicPowerCablesInput input)
        {
            if (input == null)
                return false;

            if (input.CurrentChecker == null)
                return false;

            if (input.PossibleBasicCableOrderNumbers == null)
                return false;

            if (input.PossibleBasicCableOrderNumbers.Count == 0)
                return false;

            return true;
        }
    }
}
