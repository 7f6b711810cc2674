/*
 * Supplies converter data for a drive system in which no converter series is selected, so most
 * queries return fixed empty, zero or null answers. Terminal and drive system voltages are
 * computed on each call from the supply voltage and fluctuation settings through
 * DriveSystemVoltageData. Rated power, rated current and series id come from a product record that
 * the database adapter looks up by inverter order number, and only when the inverter is mounted in
 * the control cabinet. A non-null record is cached in _fcProductData. Equality, hashing and both
 * Clone methods use only the five settings, so a clone starts with an empty cache.
 */
using Siemens.Sizer.Significance;
using Shared.Cable.DomainServices.Interfaces;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainServices.Commons;
using Shared.Converter.DomainModel.FrequencyConverter.ProductData;
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.VoltageData;
using Shared.Motor.DomainServices.Interfaces;
using System;
using System.Collections.Generic;

namespace Shared.Motor.DomainServices.IMotorDomainServicesImplementation
{
    public class ConverterDataProviderForDriveSystem : EqualityComparerBase<ConverterDataProviderForDriveSystem>,
        IConverterDataProvider, ICloneable<IConverterDataProvider>, IConverterDataForPowerCables, ICloneable<IConverterDataForPowerCables>
    {

        #region Public Properties

        /// <summary>
        /// Used only by GetConverterProductData. It is left out of Equals and GetHashCode, so
        /// instances holding different adapters can still compare equal.
        /// </summary>
        private IDBAdapterForFreqConv DbAdapterForFreqConv { get; }
        public double PermanentlyDivergentSupplyVoltage { get; }
        public bool HasSupplyFluctuations { get; }
        public double SupplyFluctuationsPercent { get; }
        public InverterMounting InverterMounting { get; }
        public string InverterOrderNumber { get; }

        #endregion

        #region Private Members

        /// <summary>
        /// Lazily filled cache. Order number and mounting are get-only, so once a record is loaded
        /// it stays valid for the lifetime of the instance.
        /// </summary>
        private FreqConvProductData _fcProductData;

        #endregion

        #region Constructor, Init

        public ConverterDataProviderForDriveSystem(
            IDBAdapterForFreqConv dbAdapterForConverter,
            double permanentlyDivergentSupplyVoltage,
            bool hasSupplyFluctuations,
            double supplyFluctuationsPercent,
            InverterMounting inverterMounting,
            string inverterOrderNumber
            )
        {

            DbAdapterForFreqConv = dbAdapterForConverter;
            PermanentlyDivergentSupplyVoltage = permanentlyDivergentSupplyVoltage;
            HasSupplyFluctuations = hasSupplyFluctuations;
            SupplyFluctuationsPercent = supplyFluctuationsPercent;
            InverterMounting = inverterMounting;
            InverterOrderNumber = inverterOrderNumber;
            _fcProductData = null;
        }

        #endregion

        #region IConverterDataProvider implementation

        /// <summary>
        /// Always false, so callers treat this provider as having no selected converter.
        /// </summary>
        public bool IsConverterSelected()
        {
            return false;
        }

        /// <summary>
        /// The series id is ignored. The plain drive system voltage fills both the first and third
        /// CalculatedVoltages arguments, the with-stf voltage fills the second, and the fourth is
        /// null.
        /// </summary>
        public CalculatedVoltages GetVoltagesForConverterSeriesId(int? converterSeriesId)
        {
            var driveSystemVoltageData = new DriveSystemVoltageData(
                PermanentlyDivergentSupplyVoltage,
                HasSupplyFluctuations,
                SupplyFluctuationsPercent)
            ;

            // No converter series -> no compliance with standards needed -> no stf voltage needed
            return new CalculatedVoltages(
                driveSystemVoltageData.DriveSystemVoltage,
                driveSystemVoltageData.DriveSystemVoltageWithStf,
                driveSystemVoltageData.DriveSystemVoltage,
                null
                );
        }

        /// <summary>
        /// Returns 0 whatever series id is passed.
        /// </summary>
        public double GetMaxDCLinkVoltage(int? converterSeriesId)
        {
            return 0;
        }

        public bool IsConverterSeriesAvailable(int converterSeriesId)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Null unless the mounting is ControlCabinet, an order number is set and the adapter finds
        /// a record.
        /// </summary>
        public SZDouble? GetRatedPowerOfSelectedConverter()
        {
            var mountedConverterData = GetConverterProductData(InverterMounting);
            return mountedConverterData?.ElectricalData.RatedPower;
        }

        /// <summary>
        /// Returns an empty string rather than null.
        /// </summary>
        public string GetFrameSizeOfSelectedConverter()
        {
            return "";
        }

        public IntegratedConverterData GetIntegratedConverterData(string orderNumber)
        {
            return null;
        }

        /// <summary>
        /// Builds a new empty list on each call, so callers may modify the result without affecting
        /// later calls.
        /// </summary>
        public IReadOnlyList<ConverterSeriesInfo> GetRelevantConverterSeriesInfos()
        {
            return new List<ConverterSeriesInfo>();
        }

        public IOrderNumbersForOptionCombinationValidation GetOrderNumbersForOptionCombinationValidation(
            System.Threading.CancellationToken cancellationToken)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Passes the motor powers through unchanged as infeed powers, e.g. (15.0, null) gives
        /// (15.0, null).
        /// </summary>
        public (double? infeedPowerMotoring, double? infeedPowerGenerating) GetRequiredInfeedPower(
            double? maximumMotorPower,
            double? maximumRegenerativeMotorPower)
        {
            return (maximumMotorPower, maximumRegenerativeMotorPower);
        }

        /// <summary>
        /// Explicit implementation that returns null. The IConverterDataForPowerCables version of
        /// this method looks the series up instead, so the result depends on which interface the
        /// caller uses.
        /// </summary>
        int? IConverterDataProvider.GetSelectedConverterSeriesId()
        {
            return null;
        }

        int? IConverterDataProvider.GetConverterSeriesIdForCombination()
        {
            return null;
        }

        #endregion

        #region IConverterDataForPowerCables

        /// <summary>
        /// Gives the same value as the first element returned by GetVoltagesForConverterSeriesId.
        /// </summary>
        public double GetTerminalVoltage()
        {
            var driveSystemVoltageData = new DriveSystemVoltageData(
                PermanentlyDivergentSupplyVoltage,
                HasSupplyFluctuations,
                SupplyFluctuationsPercent)
;
            return driveSystemVoltageData.DriveSystemVoltage;
        }

        /// <summary>
        /// Returns 0 as the DC link voltage.
        /// </summary>
        public double GetDcLinkVoltage()
        {
            return 0;
        }

        /// <summary>
        /// Reads the series id from the cached product record and returns null under the same
        /// conditions as GetRatedPowerOfSelectedConverter.
        /// </summary>
        int? IConverterDataForPowerCables.GetSelectedConverterSeriesId()
        {
            var mountedConverterData = GetConverterProductData(InverterMounting);

            return mountedConverterData?.GeneralData.SeriesId;
        }

        /// <summary>
        /// Reads the rated current from the same cached record.
        /// </summary>
        public SZDouble? GetRelevantConverterCurrent()
        {
            var mountedConverterData = GetConverterProductData(InverterMounting);

            return mountedConverterData?.ElectricalData.RatedCurrent;
        }

        #endregion IConverterDataForPowerCables

        /// <summary>
        /// Builds a new instance from the same settings and adapter. The cache is not carried over,
        /// so the clone repeats the lookup on first use.
        /// </summary>
        IConverterDataForPowerCables ICloneable<IConverterDataForPowerCables>.Clone()
        {
            return new ConverterDataProviderForDriveSystem(
                DbAdapterForFreqConv,
                PermanentlyDivergentSupplyVoltage,
                HasSupplyFluctuations,
                SupplyFluctuationsPercent,
                InverterMounting,
                InverterOrderNumber
                );
        }

        /// <summary>
        /// Compares the five settings. The supply voltage goes through IsEqual, while the
        /// fluctuation percent is compared with !=. The adapter and the cache are ignored.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (this == obj)
            {
                return true;
            }

            if (obj is not ConverterDataProviderForDriveSystem other)
            {
                return false;
            }

            if (!PermanentlyDivergentSupplyVoltage.IsEqual(other.PermanentlyDivergentSupplyVoltage))
            {
                return false;
            }

            if (HasSupplyFluctuations != other.HasSupplyFluctuations)
            {
                return false;
            }

            if (SupplyFluctuationsPercent != other.SupplyFluctuationsPercent)
            {
                return false;
            }

            if (InverterMounting != other.InverterMounting)
            {
                return false;
            }

            if (!string.Equals(InverterOrderNumber, other.InverterOrderNumber))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Hashes the same five settings that Equals compares, keeping equal instances on equal
        /// hashes.
        /// </summary>
        public override int GetHashCode()
        {
            var tmp = new HashCode();
            tmp.Add(PermanentlyDivergentSupplyVoltage);
            tmp.Add(HasSupplyFluctuations);
            tmp.Add(SupplyFluctuationsPercent);
            tmp.Add(InverterMounting);
            tmp.Add(InverterOrderNumber);
            return tmp.ToHashCode();
        }

        public IConverterDataProvider Clone()
        {
            return new ConverterDataProviderForDriveSystem(
                DbAdapterForFreqConv,
                PermanentlyDivergentSupplyVoltage,
                HasSupplyFluctuations,
                SupplyFluctuationsPercent,
                InverterMounting,
                InverterOrderNumber
                );
        }

        #region Private Methods

        /// <summary>
        /// Every caller passes the InverterMounting property, so the mounting check and the order
        /// number check decide whether any database lookup happens.
        /// </summary>
        private FreqConvProductData GetConverterProductData(InverterMounting inverterMountingToUse)
        {
            if (inverterMountingToUse != InverterMounting.ControlCabinet)
            {
                return null;
            }

            if (string.IsNullOrEmpty(InverterOrderNumber))
            {
                return null;
            }

            if (_fcProductData == null)
            {
                // A null result is not stored, so a failed lookup is retried on the next call.
                _fcProductData = DbAdapterForFreqConv.GetConverter(InverterOrderNumber);
            }

            return _fcProductData;
        }

        #endregion
    }
}
