/*
 * Gives axis logic the chosen motor's series, rated power and shaft height, and its order number
 * split into base order number and short options. Motor data comes from the database adapter,
 * using voltages the voltage determinator works out for the base type and converter data. Whether
 * the motor solution identifies motors by connection decides which lookup overload is used. Clone
 * clones the specs, settings, base type id and converter provider and shares the database adapter
 * and voltage determinator. Equality and hashing cover every field except the database adapter.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Shared.Axis.DomainServices.Interfaces;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Interfaces;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainModel.VoltageData;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.DomainServices.Interfaces.Database;
using Shared.Motor.DomainServices.MotorVoltage;
using Siemens.Sizer.Significance;

namespace Shared.Motor.DomainServices.IMotorDomainServicesImplementation
{
    public class MotorDataProviderForAxis : EqualityComparerBase<MotorDataProviderForAxis>, IMotorDataProviderForAxis
    {
        private readonly IDBAdapterForMotors _dbAdapterForMotors;
        private readonly IConverterDataProvider _converterDataProvider;
        private readonly IMotorVoltageDeterminator _motorVoltageDeterminator;

        /// <summary>
        /// May be null; GetMotorOrderNumberWithShortOptions then returns null.
        /// </summary>
        private readonly string _primaryOrderNumber;
        private readonly MotorDimensioningSpecifications _dimensioningSpecifications;
        private readonly MotorPortfolioSelectionSettings _motorPortfolioSettings;
        /// <summary>
        /// When null, GetMotorDataForSeriesCombination returns all nulls without querying voltages
        /// or the database.
        /// </summary>
        private readonly MotorBaseTypeId _baseTypeId;

        /// <summary>
        /// Only the connection-based lookup, equality and hashing read this.
        /// </summary>
        public Connection MotorConnection { get; }

        public StandardSupplySystem StandardSupplySystem { get; }

        public MotorDataProviderForAxis(IDBAdapterForMotors dbAdapterForMotors, IConverterDataProvider converterDataProvider,
            string primaryOrderNumber, MotorDimensioningSpecifications dimensioningSpecifications, MotorPortfolioSelectionSettings motorPortfolioSettings,
            MotorBaseTypeId baseTypeId, Connection motorConnection, IMotorVoltageDeterminator motorVoltageDeterminator, StandardSupplySystem standardSupplySystem)
        {
            _dbAdapterForMotors = dbAdapterForMotors;
            _converterDataProvider = converterDataProvider;
            _primaryOrderNumber = primaryOrderNumber;
            _dimensioningSpecifications = dimensioningSpecifications;
            _motorPortfolioSettings = motorPortfolioSettings;
            _baseTypeId = baseTypeId;
            MotorConnection = motorConnection;
            _motorVoltageDeterminator = motorVoltageDeterminator;
            StandardSupplySystem = standardSupplySystem;
        }

        /// <summary>
        /// Returns three nulls when the base type is missing, no motor matches, or the motor has no
        /// operational data. Otherwise it returns series id and shaft height from the basic data
        /// and rated power from the operational data.
        /// </summary>
        public (int? seriesId, SZDouble? ratedPower, SZDouble? shaftHeight) GetMotorDataForSeriesCombination(CancellationToken cancelToken)
        {
            if (_baseTypeId is null)
            {
                return (null, null, null);
            }

            // Voltages are determined first and fed into whichever lookup runs below. The cancel
            // token is passed to both steps.
            var previouslyCalculatedVoltages = _motorVoltageDeterminator.GetRelevantMotorVoltageInformation(_baseTypeId, 
                _converterDataProvider, 
                cancelToken);

         
            MotorProductData motorProduct;
            // When the mapped solution type identifies motors by connection, the connection and
            // standard supply system narrow the lookup; otherwise neither is used. The portfolio
            // settings must be non-null here.
            if (_motorPortfolioSettings.MotorSolution.MapToType().IdentifyByConnection())
                motorProduct = _dbAdapterForMotors.GetMotorByConditions(_baseTypeId, MotorConnection, previouslyCalculatedVoltages, _dimensioningSpecifications, _motorPortfolioSettings.MotorSolution, StandardSupplySystem, cancelToken);
            else
                motorProduct = _dbAdapterForMotors.GetMotorByConditions(_baseTypeId, previouslyCalculatedVoltages, _dimensioningSpecifications, _motorPortfolioSettings.MotorSolution, cancelToken);

            if (motorProduct is null)
            {
                return (null, null, null);
            }

            // Checked before OperationalData is read, so RatedPower is only read when operational
            // data exists.
            if (!motorProduct.IsOperationalDataAvailable)
            {
                return (null, null, null);
            }
            return (motorProduct.BasicData.SeriesId, motorProduct.OperationalData.RatedPower,
                motorProduct.BasicData.ShaftHeight);
        }

        /// <summary>
        /// Splits the stored order number and builds the result from the base order number and the
        /// short codes.
        /// </summary>
        public IOrderNumberWithShortOptions GetMotorOrderNumberWithShortOptions()
        {
            if (_primaryOrderNumber is null) return null;

            (string orderNumber, string shortCodes, string remainingOrderNumber) = ArticleWithQuantity.SplitOrderNumberAndShortOptions(_primaryOrderNumber);
            
            return new OrderNumberWithShortOptions(orderNumber, shortCodes);
        }

        public IMotorDataProviderForAxis Clone()
        {
            // Null-conditional clones keep absent parts null. The database adapter and voltage
            // determinator are the same instances in the copy.
            return new MotorDataProviderForAxis(
                _dbAdapterForMotors, 
                _converterDataProvider?.Clone(), 
                _primaryOrderNumber,
                _dimensioningSpecifications?.Clone(), 
                _motorPortfolioSettings?.Clone(), 
                _baseTypeId?.Clone(),
                MotorConnection, 
                _motorVoltageDeterminator,
                StandardSupplySystem);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj)) return true;
            if (obj == null) return false;
            if (obj is not MotorDataProviderForAxis other) return false;

            // Fields are compared in declaration order, and the first mismatch returns false. The
            // database adapter takes no part.
            if (!EqualityComparer<IConverterDataProvider>.Default.Equals(_converterDataProvider, other._converterDataProvider))
                return false;

            if (!string.Equals(_primaryOrderNumber, other._primaryOrderNumber)) return false;

            if (!EqualityComparer<MotorDimensioningSpecifications>.Default.Equals(_dimensioningSpecifications, other._dimensioningSpecifications))
                return false;

            if (!EqualityComparer<MotorPortfolioSelectionSettings>.Default.Equals(_motorPortfolioSettings, other._motorPortfolioSettings))
                return false;

            if (!EqualityComparer<MotorBaseTypeId>.Default.Equals(_baseTypeId, other._baseTypeId)) return false;

            if (MotorConnection != other.MotorConnection) return false;

            if (!EqualityComparer<IMotorVoltageDeterminator>.Default.Equals(_motorVoltageDeterminator, other._motorVoltageDeterminator))
                return false;

            if (StandardSupplySystem != other.StandardSupplySystem) return false;

            return true;
        }

        public override int GetHashCode()
        {
            // Adds the same eight members that Equals compares, in the same order.
            var hash = new HashCode();
            hash.Add(_converterDataProvider);
            hash.Add(_primaryOrderNumber);
            hash.Add(_dimensioningSpecifications);
            hash.Add(_motorPortfolioSettings);
            hash.Add(_baseTypeId);
            hash.Add(MotorConnection);
            hash.Add(_motorVoltageDeterminator);
            hash.Add(StandardSupplySystem);
            return hash.ToHashCode();
        }
    }
}
