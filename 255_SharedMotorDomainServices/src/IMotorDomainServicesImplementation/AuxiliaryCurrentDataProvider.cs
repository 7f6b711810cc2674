/*
 * Supplies auxiliary-current (24 V) consumption data for motors in two ways. In single-motor use,
 * the flags given to the constructor send consumption and series-name queries to the linear, alien
 * or rotary branch. In multi-axis use, the stored axis list is walked once per query. Each axis's
 * order number is parsed, and its consumption is looked up with that axis's own linear and alien
 * flags. For encoder queries, the code also checks whether the encoder is DRIVE-CLiQ. One private
 * generic loop serves both result types through a factory delegate. Equality and hashing cover the
 * axis list and the two flags but leave out the database adapters.
 */
using HydraForSizerApi;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons;
using Shared.Common.DomainServices.Interfaces;
using Shared.Converter.DomainServices.Interfaces.FrequencyConverter;
using Shared.Converter.DomainServices.Interfaces.MotorModule;
using Shared.DCLink.DomainServices.Interfaces;
using Shared.DCLink.DomainServices.Interfaces.DomainClasses;
using Shared.Motor.DomainModel.LinearMotor;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainModel.ProductDataLinear;
using Shared.Motor.DomainServices.Interfaces.Database;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Shared.Motor.DomainServices.IMotorDomainServicesImplementation
{
    /// <summary>
    /// Stellt im der Hilfsstrom-Berechnung Daten zur Verfügung.
    /// </summary>
    /// <remarks>
    /// Diese Klasse wird für die Hilfsstrom-Berechnung verwendet.
    /// </remarks>
    public class AuxiliaryCurrentDataProvider : EqualityComparerBase<AuxiliaryCurrentDataProvider>, IAuxiliaryCurrentDataProvider, IMotorDataFor24v, IMotorDataForMomo24V, ICloneable<AuxiliaryCurrentDataProvider>
    {
        /// <summary>
        /// Alien motors get this fixed series name instead of a database lookup.
        /// </summary>
        private const string ProductSeriesNameAlien = "Other motor";
        private IDBAdapterForMotors DbAdapterForMotors { get; }
        private IDBAdapterForLinearMotors DbAdapterForLinearMotors { get; }

        /// <summary>
        /// Each entry pairs an axis id with the motor details used for that axis's lookups. The
        /// list is empty when the flag-based constructor is used.
        /// </summary>
        private IEnumerable<(string AxisId, SelectedMotorInfo4AuxCurrent MotorInfo)> AxesContextList { get; }

        private bool IsForLinearMotor { get; }

        private bool IsForAlienMotor { get; }

        /// <summary>
        /// Konstruktor für die Klasse <see cref="AuxiliaryCurrentDataProvider"/>.
        /// </summary>
        /// <param name="dbAdapterForMotors">Adapter für Motoren.</param>
        /// <param name="dbAdapterForLinearMotors">Adapter für Motoren.</param>
        /// <param name="isForLinearMotor">Gibt an, ob der Motor ein Linearmotor ist.</param>
        /// <param name="isForAlienMotor">Gibt an, ob es sich um einen Fremdmotor handelt</param>
        public AuxiliaryCurrentDataProvider(
            IDBAdapterForMotors dbAdapterForMotors,
            IDBAdapterForLinearMotors dbAdapterForLinearMotors,
            bool isForLinearMotor,
            bool isForAlienMotor)
        {
            DbAdapterForMotors = dbAdapterForMotors;
            IsForLinearMotor = isForLinearMotor;
            IsForAlienMotor = isForAlienMotor;
            DbAdapterForLinearMotors = dbAdapterForLinearMotors;

            // With an empty axis list, the per-axis queries return empty results instead of
            // failing.
            AxesContextList = [];
        }

        /// <summary>
        /// Konstruktor für die Klasse <see cref="AuxiliaryCurrentDataProvider"/>.
        /// </summary>
        /// <param name="dbAdapterForMotors">Adapter für Motoren.</param>
        /// <param name="dbAdapterForLinearMotors">Adapter für Motoren.</param>
        /// <param name="axesContextList">Die interne Achs-Liste zu einem Momo24V.</param>
        public AuxiliaryCurrentDataProvider(
            IDBAdapterForMotors dbAdapterForMotors,
            IDBAdapterForLinearMotors dbAdapterForLinearMotors,
            IEnumerable<(string AxisId, SelectedMotorInfo4AuxCurrent MotorInfo)> axesContextList)
        {
            DbAdapterForMotors = dbAdapterForMotors;
            AxesContextList = axesContextList;
            DbAdapterForLinearMotors = dbAdapterForLinearMotors;
            // Both flags are fixed to false here, so the single-motor queries treat the motor as
            // rotary. The per-axis queries still use each entry's own flags.
            IsForLinearMotor = false;
            IsForAlienMotor = false;
        }

        /// <summary>
        /// Sets the axis list and both flags together, which lets Clone carry over the whole state
        /// that neither public constructor can set on its own.
        /// </summary>
        internal AuxiliaryCurrentDataProvider(
            IDBAdapterForMotors dbAdapterForMotors,
            IDBAdapterForLinearMotors dbAdapterForLinearMotors,
            IEnumerable<(string AxisId, SelectedMotorInfo4AuxCurrent MotorInfo)> axesContextList,
            bool isForLinearMotor,
            bool isForAlienMotor)
        {
            DbAdapterForMotors = dbAdapterForMotors;
            AxesContextList = axesContextList;
            DbAdapterForLinearMotors = dbAdapterForLinearMotors;
            IsForLinearMotor = isForLinearMotor;
            IsForAlienMotor = isForAlienMotor;
        }

        /// <see cref="IAuxiliaryCurrentDataProvider.GetAuxCurrentConsumption"/>
        public List<AuxCurrentConsumption> GetAuxCurrentConsumption(string orderNumber, string shortOptions)
        {
            return GetAuxCurrentConsumptionInternal(orderNumber, shortOptions, IsForLinearMotor, IsForAlienMotor);
        }

        /// <summary>
        /// The flags are parameters, not the properties, so the per-axis loop can pass each axis's
        /// own linear and alien flags.
        /// </summary>
        private List<AuxCurrentConsumption> GetAuxCurrentConsumptionInternal(string orderNumber, string shortOptions, bool isForLinear, bool isForAlien)
        {
            // Linear is checked before alien, so an entry with both flags set takes the linear
            // branch; both branches return an empty list.
            if (isForLinear) //Linearmotor
            {
                // Hilfsstrom-Aufnahme ist für Linearmotor nicht vorhanden
                return [];
            }
            else if (isForAlien) //Alienmotor
            {
                // Hilfsstrom-Aufnahme ist für Alienmotor nicht vorhanden
                return [];
            }
            else //Rotatorischer Motor
            {
                // Only rotary motors reach the database; the consumption is found by the order
                // number and short options together.
                var result = DbAdapterForMotors.GetAuxCurrentConsumptionsForMotor(orderNumber, shortOptions);
                return result;
            }
        }

        /// <see cref="IAuxiliaryCurrentDataProvider.GetProductSeriesName"/>
        public string GetProductSeriesName(IProductDataID productDataId, CancellationToken cancelToken)
        {
            // This checks the flags in the same order as the consumption query: linear first, then
            // alien, otherwise rotary.
            if (IsForLinearMotor)
                return GetProductSeriesNameLinear(productDataId, cancelToken);
            else if (IsForAlienMotor)
                return ProductSeriesNameAlien;
            else
                return GetProductSeriesNameRotary(productDataId, cancelToken);
        }

        private string GetProductSeriesNameRotary(IProductDataID productDataId, CancellationToken cancelToken)
        {
            // An id of the wrong type gives an empty name instead of an exception.
            if (productDataId is not MotorProductDataId motorProductDataId)
            {
                return string.Empty;
            }

            var motor = DbAdapterForMotors.GetMotorBasicData(motorProductDataId.MotorBaseTypeId, cancelToken);
            // A null result from the adapter also gives an empty name, so callers never receive
            // null.
            return motor == null ? string.Empty : motor.SeriesName;
        }

        private string GetProductSeriesNameLinear(IProductDataID productDataId, CancellationToken cancelToken)
        {
            if (productDataId is not LinearMotorProductDataId linearMotorProductDataId)
            {
                return string.Empty;
            }
            // The linear lookup uses only the id's order number, and the cancellation token is not
            // passed on.
            var motor = DbAdapterForLinearMotors.GetPrimarySectionsBasicData(linearMotorProductDataId.OrderNumber);
            return motor == null ? string.Empty : motor.SeriesName;
        }

        /// <see cref="IMotorDataFor24v.GetCurrentDataFromMotors(AuxCurrentType)"/>
        public IReadOnlyList<MotorDataFor24vResult> GetCurrentDataFromMotors(AuxCurrentType auxCurrentType)
            => GetCurrentInfoFromMotors(auxCurrentType, true);

        /// <see cref="IMotorDataForMomo24V.GetCurrentDataFromMotorsForMomo24v(AuxCurrentType)"/>
        public IReadOnlyList<MotorDataForMomo24VResult> GetCurrentDataFromMotorsForMomo24v(AuxCurrentType auxCurrentType)
            => GetCurrentInfoFromMotors(auxCurrentType, true, (axisId, consumption, orderNumber, isSMI) => new MotorDataForMomo24VResult(axisId, consumption, orderNumber, isSMI));

        /// <summary>
        /// Both public wrappers pass true, so the encoder type is only skipped when an internal
        /// caller passes false.
        /// </summary>
        internal IReadOnlyList<MotorDataFor24vResult> GetCurrentInfoFromMotors(AuxCurrentType auxCurrentType, bool getSmiInfo)
            => GetCurrentInfoFromMotors(auxCurrentType, getSmiInfo, (axisId, consumption, orderNumber, isSMI) => new MotorDataFor24vResult(axisId, consumption, orderNumber, isSMI));

        private List<T> GetCurrentInfoFromMotors<T>(AuxCurrentType auxCurrentType, bool getSmiInfo, Func<string, AuxCurrentConsumption, string, bool, T> resultFactory)
        {
            // Capacity is set to the axis count because the loop always adds exactly one result
            // per axis, in list order.
            var results = new List<T>(AxesContextList.Count());
            foreach (var axisInfo in AxesContextList)
            {
                // This default consumption is the fallback when an axis has no order number or no
                // entry of the requested type.
                var auxCurrentConsumption = new AuxCurrentConsumption();
                var motorInfo = axisInfo.MotorInfo;
                string orderNumber = string.Empty;
                bool isSMI = false;

                // An axis with no motor order number still produces a result, with an empty order
                // number, the default consumption and isSMI false.
                if (!string.IsNullOrEmpty(motorInfo.MotorOrderNumber))
                {
                    var orderNumberOperations = new OrderNumberOperations(motorInfo.MotorOrderNumber);
                    orderNumber = orderNumberOperations.GetOrderNumber();
                    // This takes the first entry whose Type matches the database string. For
                    // example, Brake24V maps to "Brake", so the first "Brake" entry is used. Types
                    // with no mapping become "" and match only entries whose Type is empty.
                    auxCurrentConsumption = GetAuxCurrentConsumptionInternal(orderNumber, orderNumberOperations.GetShortOptionsAsString(), motorInfo.IsLinearMotor, motorInfo.IsAlienMotor)
                        .FirstOrDefault(x => x.Type == auxCurrentType.ToDbString(), auxCurrentConsumption);
                    // The encoder lookup always goes to the rotary motor adapter, whatever the
                    // axis's linear or alien flags are.
                    if (getSmiInfo && auxCurrentType == AuxCurrentType.Encoder)
                    {
                        MotorEncoderData? data = DbAdapterForMotors.GetMotorEncoderData(orderNumber, orderNumberOperations.GetShortOptionsAsString());
                        // A missing encoder record gives false, because a null EncoderType does
                        // not equal DriveCLiQ.
                        isSMI = data?.EncoderType == EncoderType.DriveCLiQ;
                    }
                }

                // The factory lets this one loop build either MotorDataFor24vResult or
                // MotorDataForMomo24VResult without duplicating the lookup logic.
                results.Add(resultFactory(axisInfo.AxisId, auxCurrentConsumption, orderNumber, isSMI));
            }

            return results;
        }

        /// <summary>
        /// Both explicit interface clones forward to the public Clone, so every clone path copies
        /// the axis list and both flags.
        /// </summary>
        IMotorDataFor24v ICloneable<IMotorDataFor24v>.Clone() => Clone();
        IMotorDataForMomo24V ICloneable<IMotorDataForMomo24V>.Clone() => Clone();

        /// <see cref="ICloneable{TObject}.Clone()"/>
        public new AuxiliaryCurrentDataProvider Clone()
            => new(DbAdapterForMotors, DbAdapterForLinearMotors, [.. AxesContextList], IsForLinearMotor, IsForAlienMotor);

        public override bool Equals(object? obj)
        {
            if (obj is null)
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            if (obj is not AuxiliaryCurrentDataProvider other)
                return false;

            // The axis lists are compared with SequenceEqualSafe. The database adapters are not
            // compared, so providers with different adapters can still be equal.
            if (!AxesContextList.SequenceEqualSafe(other.AxesContextList))
                return false;

            if (IsForLinearMotor != other.IsForLinearMotor)
                return false;

            if (IsForAlienMotor != other.IsForAlienMotor)
                return false;

            return true;
        }

        /// <summary>
        /// The hash is built from the same three members that Equals compares, so equal providers
        /// hash alike.
        /// </summary>
        public override int GetHashCode() => HashCode.Combine(AxesContextList.GetEnumerableHashCode(), IsForLinearMotor, IsForAlienMotor);
    }
}
