/*
 * Answers a request for additional power cables, either extensions or adapter cables, that go with
 * a given reference cable order number and a selected cable length. SS_GetAddPowerCables validates
 * the input and asks the cable database adapter for candidates of the requested kind. It then
 * drops those too short for the selected length, turns the rest into Cable4DimCommon entries
 * (coding a concrete order number for variable-length cables), sorts them and wraps them in
 * GetAddPowerCablesResult. The input and result types compare by content and can clone themselves.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using Shared.Cable.ApplicationServices.Common;
using Shared.Cable.DomainModel;
using Shared.Cable.DomainServices;
using Shared.Cable.DomainServices.Interfaces.Database;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Siemens.Sizer.Significance.Compare;
using Double = Siemens.Sizer.Significance.Compare.Double;

namespace Shared.Cable.ApplicationServices.SS_GetAddPowerCables
{
    /// <summary>
    /// Immutable request holding the kind of additional cable to look for, the order number of the
    /// cable it attaches to, and the selected length used for filtering and length coding.
    /// </summary>
    public class GetAddPowerCablesInput : EqualityComparerBase<GetAddPowerCablesInput>, ICloneable<GetAddPowerCablesInput>
    {
        public AdditionalPowerCableType AddPowerCableType { get; }

        public string AddCableOrderNumber { get; }

        /// <summary>
        /// Length the returned cables must reach: fixed-length cables shorter than it are dropped,
        /// and so are variable-length cables whose maximum is shorter.
        /// </summary>
        public double SelectedCableLength { get; }

        public GetAddPowerCablesInput(AdditionalPowerCableType addPowerCableType,
                                      string addCableOrderNumber,
                                      double selectedCableLength)
        {
            AddPowerCableType = addPowerCableType;
            AddCableOrderNumber = addCableOrderNumber;
            SelectedCableLength = selectedCableLength;
        }

        public GetAddPowerCablesInput Clone()
        {
            return new GetAddPowerCablesInput(AddPowerCableType,
                                              AddCableOrderNumber,
                                              SelectedCableLength);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;

            // The length is compared with Double.IsEqual from the significance comparison library.
            // The order number is compared with static String.Equals, which is ordinal and treats
            // two null order numbers as equal.
            return obj is GetAddPowerCablesInput x &&
                   AddPowerCableType == x.AddPowerCableType &&
                   String.Equals(AddCableOrderNumber, x.AddCableOrderNumber) &&
                   Double.IsEqual(SelectedCableLength, x.SelectedCableLength);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(AddPowerCableType,
                                    AddCableOrderNumber,
                                    SelectedCableLength);
        }
    }

    /// <summary>
    /// Result holding the filtered and sorted additional cables; an invalid input yields an empty
    /// sequence, not null.
    /// </summary>
    public class GetAddPowerCablesResult : EqualityComparerBase<GetAddPowerCablesResult>, ICloneable<GetAddPowerCablesResult>
    {
        public IEnumerable<Cable4DimCommon> AddPowerCables { get; }

        public GetAddPowerCablesResult(IEnumerable<Cable4DimCommon> addPowerCables)
        {
            AddPowerCables = addPowerCables;
        }

        public GetAddPowerCablesResult Clone()
        {
            return new GetAddPowerCablesResult(AddPowerCables.CloneEnumerable());
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;

            // Two results are equal only when both cable sequences hold equal elements in the same
            // order, so the sort in JobFunction affects equality.
            return obj is GetAddPowerCablesResult x &&
                   AddPowerCables.SequenceEqualSafe(x.AddPowerCables);
        }

        public override int GetHashCode()
        {
            return AddPowerCables.GetEnumerableHashCode();
        }
    }

    public class SS_GetAddPowerCables : ServiceBase<GetAddPowerCablesInput, GetAddPowerCablesResult>,
                                        ISS_GetAddPowerCables
    {
        private const int MaxRequestTableSize = 50;

        private IDBAdapterForCables DbAdapterForCables { get; }

        public SS_GetAddPowerCables(IServiceInfrastructure serviceInfrastructure,
                                    IDBAdapterForCables dbAdapterForCables)
            : base(serviceInfrastructure, TaskPriority.Normal, MaxRequestTableSize)
        {
            DbAdapterForCables = dbAdapterForCables;
        }

        /// <summary>
        /// The cable type selects the database query. If it is neither extension nor adapter cable,
        /// cablesFromDb stays empty and the job returns an empty list.
        /// </summary>
        protected override GetAddPowerCablesResult JobFunction(GetAddPowerCablesInput input,
                                                               CancelableProgress<int> progress,
                                                               CancellationToken cancelToken)
        {
            var cables = new List<Cable4DimCommon>();

            // A null input or an empty order number ends the job with an empty result before any
            // database access.
            if (!CheckInputParameters(input))
                return new GetAddPowerCablesResult(cables);

            var cablesFromDb = new List<AdapterOrExtensionCable>();

            if (input.AddPowerCableType == AdditionalPowerCableType.PowerCableExtension)
            {
                cablesFromDb = DbAdapterForCables.GetPowerCableExtensionsFromOrderNumber(input.AddCableOrderNumber);
            }
            else if (AdditionalPowerCableType.AdapterCable == input.AddPowerCableType)
            {
                cablesFromDb = DbAdapterForCables.GetAdapterCablesFromOrderNumber(input.AddCableOrderNumber);
            }

            // Checked right after the database query, so a cancelled request does not go on to
            // filter and convert the candidates.
            cancelToken.ThrowIfCancellationRequested();

            // Removes candidates that cannot reach the selected length before conversion, so
            // lengths are only coded for cables that may fit.
            List<AdapterOrExtensionCable> reducedCables = ReduceCablesByFittingSelectedLength(cablesFromDb, input.SelectedCableLength);

            cables = CreateAddPowerCableListFrom(reducedCables, input.SelectedCableLength, input.AddCableOrderNumber);
            // Speed-connect cables come first, because true sorts above false in descending order.
            // After that the order is ascending by preassembly, then length, then non-trailable
            // before trailable, with order number as the last tie-breaker. Example: two
            // non-speed-connect cables with equal preassembly and lengths 5 and 10 come out as 5,
            // then 10.
            cables = cables.OrderByDescending(x => x.IsSpeedConnect)
                           .ThenBy(x => x.PreAssembling)
                           .ThenBy(x => x.Length)
                           .ThenBy(x => x.IsTrailable)
                           .ThenBy(x => x.OrderNumber)
                           .ToList();

            cancelToken.ThrowIfCancellationRequested();

            return new GetAddPowerCablesResult(cables);
        }

        /// <summary>
        /// Turns database cables into Cable4DimCommon entries tagged with the reference order
        /// number, keeping the input order. Fixed-length cables are always taken with their fixed
        /// length; variable-length ones are taken only when the length coder accepts the selected
        /// length.
        /// </summary>
        internal static List<Cable4DimCommon> CreateAddPowerCableListFrom(List<AdapterOrExtensionCable> extensionsFromDb,
                                                                          double selectedLength,
                                                                          string refOrderNumber)
        {
            var cables = new List<Cable4DimCommon>(extensionsFromDb.Count);
            foreach (AdapterOrExtensionCable extension in extensionsFromDb)
            {
                // A null FixLength marks a variable-length cable. Such a cable must then carry
                // min, max and step width, because those are read below without a null check.
                if (extension.GeneralData.FixLength != null)
                {
                    // length is fix
                    cables.Add(
                            new Cable4DimCommon(refOrderNumber,
                                                extension.OrderNumber,
                                                extension.GeneralData.Manufacturer,
                                                extension.GeneralData.Description,
                                                extension.GeneralData.CoresDescription,
                                                extension.GeneralData.FixLength.Value.Value,
                                                extension.GeneralData.IsTrailable,
                                                extension.GeneralData.IsCableDrum,
                                                extension.GeneralData.IsSpeedConnect,
                                                extension.GeneralData.PreAssembledType,
                                                extension.GeneralData.ConnectorMotorSide,
                                                extension.GeneralData.ConnectorInverterSide));
                }
                else
                {
                    // length is variable
                    var lengthCoder = new CableLengthCoder(extension.OrderNumber,
                                                           extension.GeneralData.VarLengthMin.Value.Value,
                                                           extension.GeneralData.VarLengthMax.Value.Value,
                                                           extension.GeneralData.VarLengthStepWidth.Value.Value);
                    // On success the coder yields the order number and length to use for the
                    // selected length; on failure the cable is left out.
                    if (lengthCoder.TryCodeLength(selectedLength, out string orderNumber, out double length))
                    {
                        cables.Add(
                                   new Cable4DimCommon(refOrderNumber,
                                                       orderNumber,
                                                       extension.GeneralData.Manufacturer,
                                                       extension.GeneralData.Description,
                                                       extension.GeneralData.CoresDescription,
                                                       length,
                                                       extension.GeneralData.IsTrailable,
                                                       extension.GeneralData.IsCableDrum,
                                                       extension.GeneralData.IsSpeedConnect,
                                                       extension.GeneralData.PreAssembledType,
                                                       extension.GeneralData.ConnectorMotorSide,
                                                       extension.GeneralData.ConnectorInverterSide));
                    }
                }
            }

            return cables;
        }

        /// <summary>
        /// Keeps fixed-length cables with FixLength &gt;= selectedLength and variable-length cables
        /// with VarLengthMax &gt;= selectedLength. The result lists fixed-length cables first, then
        /// variable ones, each group in original order. Example: selected 10 with fixed 5, fixed
        /// 15, variable max 20 and variable max 8 keeps fixed 15, then variable max 20.
        /// </summary>
        internal static List<AdapterOrExtensionCable> ReduceCablesByFittingSelectedLength(List<AdapterOrExtensionCable> originalList,
                                                                                          double selectedLength)
        {
            var newList = originalList.Where(x => x.GeneralData.FixLength != null)
                                      .Where(x => Double.IsGreaterOrEqual(x.GeneralData.FixLength.Value.Value, selectedLength))
                                      .ToList();

            // A variable-length cable without a maximum is dropped here, since it cannot be
            // checked against the selected length.
            newList.AddRange(
                originalList.Where(x => x.GeneralData.FixLength == null)
                            .Where(x => x.GeneralData.VarLengthMax != null)
                            .Where(x => Double.IsGreaterOrEqual(x.GeneralData.VarLengthMax.Value.Value, selectedLength)));

            return newList;
        }

        /// <summary>
        /// NotNullWhen(true) tells the compiler that input is non-null whenever this returns true,
        /// so callers may dereference it afterwards.
        /// </summary>
        internal static bool CheckInputParameters([NotNullWhen(true)] GetAddPowerCablesInput input)
        {
            if (input == null)
                return false;

            if (string.IsNullOrEmpty(input.AddCableOrderNumber))
                return false;

            return true;
        }
    }
}
