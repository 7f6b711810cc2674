/*
 * Supplies motor, gearbox and adapter product data to a motion-profile calculation and turns each
 * load segment into the load seen at the motor output. The constructor reads its flags from the
 * MotorDataContext and builds only the repositories the selection needs. It builds the motor
 * repository when a product id, specs and portfolio settings exist. It builds the gearbox
 * repository for geared or adapter-gear motors that have a mounting position, and the adapter
 * repository for adapter-gear motors. CalculateMotorOutputSegments finds the motor through a
 * voltage and series key from the converter data provider. It adds optional gearbox and adapter
 * data and a brake derived from the configuration consequences, then calculates one output per
 * segment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Load;
using Shared.Common.DomainModel.Commons.Printing.MeasurementPoints;
using Shared.Load.DomainServices.Interfaces;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainServices.BrakeCalculations;
using Shared.Motor.DomainServices.ConfigurationEngine;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.DomainServices.Interfaces.Database;
using Shared.Motor.DomainServices.MotorCalculations;
using static Shared.Motor.DomainServices.ConfigurationEngine.ExtractMotorConfigurationConsequences;

namespace Shared.Motor.DomainServices.IMotorDomainServicesImplementation
{
    public class MotorDataForMotionProfile : EqualityComparerBase<MotorDataForMotionProfile>, IMotorDataForMotionProfile
    {
        public double? MotorInertia { get; }
        public bool IsMotorSelected { get; }
        public bool IsGearedMotor { get; }
        public bool IsAdapterGearMotor { get; }
        public bool IsLinearMotor { get; }

        //motor data
        private readonly ProductRepositories.MotorProductsRepository _motorProductsRepository;

        //gearbox product data
        private readonly ProductRepositories.GearboxProductsRepository _gearboxProductsRepository;

        //gearbox adapter product data
        private readonly ProductRepositories.AdapterProductsRepository _adapterProductsRepository;

        /// <summary>
        /// This is the only argument checked by the constructor. A null adapter throws
        /// ArgumentNullException.
        /// </summary>
        private IDBAdapterForMotors DbAdapterForMotors { get; }

        private IConverterDataProvider ConverterDataProvider { get;}
        
        private MotorProductDataId MotorProductDataId { get; }

        /// <summary>
        /// Must be non-null: the constructor reads IsGearedMotor and other members from it without
        /// a null check.
        /// </summary>
        private MotorDataContext Context { get; }

        public MotorDataForMotionProfile(IDBAdapterForMotors dbAdapterForMotors, IConverterDataProvider converterDataProvider,  
            MotorProductDataId motorProductDataId, MotorDataContext context, double? motorInertia)
        {
            DbAdapterForMotors = dbAdapterForMotors ?? throw new ArgumentNullException(nameof(dbAdapterForMotors));
            ConverterDataProvider = converterDataProvider;
            Context = context;
            MotorProductDataId = motorProductDataId;
            MotorInertia = motorInertia;
            // True when a non-empty order number is present. A null product id gives false.
            IsMotorSelected = !string.IsNullOrEmpty(MotorProductDataId?.MotorBaseTypeId.ProductId.OrderNumber);
            IsGearedMotor = Context.IsGearedMotor;
            IsAdapterGearMotor = Context.PortfolioSettings?.GearboxPortfolio?.MotorTypeIsAdapterGearBoxMotor ?? false;

            // Without this repository, the motor lookup in CalculateMotorOutputSegments gives null
            // and the method returns no segments.
            if (MotorProductDataId != null && Context.DimSpecs != null && Context.PortfolioSettings != null)
            {
                _motorProductsRepository = new ProductRepositories.MotorProductsRepository(DbAdapterForMotors, MotorProductDataId, Context.DimSpecs, Context.PortfolioSettings.MotorSolution, Context.StandardSupplySystem);
            }

            if (IsGearedMotor || IsAdapterGearMotor)
            {
                // A geared motor without a mounting position gets no gearbox repository. Gearbox
                // data then stays null and segments are calculated without gearbox mechanics.
                if (Context.GbMountingPosition != null)
                {
                    _gearboxProductsRepository = new ProductRepositories.GearboxProductsRepository(DbAdapterForMotors, Context.GbMountingPosition.Value, Context.DimSpecs?.GearLubricantType ?? default);
                }
            }

            if (IsAdapterGearMotor)
            {
                _adapterProductsRepository = new(DbAdapterForMotors);
            }
        }
        
        public MotorDataForMotionProfile Clone()
        {
            // Only the context is cloned. The adapter, converter provider and product id are
            // shared with the copy, and its constructor recomputes the flags and repositories from
            // them.
            return new MotorDataForMotionProfile(DbAdapterForMotors, ConverterDataProvider, MotorProductDataId, Context.Clone(), MotorInertia);
        }

        IMotorDataForMotionProfile ICloneable<IMotorDataForMotionProfile>.Clone()
        {
            return Clone();
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj)) return true;

            if (obj is not MotorDataForMotionProfile other) return false;

            // Neither the database adapter nor the flags are compared. The flags are computed from
            // the compared product id and context.
            if (!EqualityComparer<IConverterDataProvider>.Default.Equals(ConverterDataProvider, other.ConverterDataProvider))
                return false;

            if (!EqualityComparer<MotorProductDataId>.Default.Equals(MotorProductDataId, other.MotorProductDataId))
                return false;

            if (!EqualityComparer<MotorDataContext>.Default.Equals(Context, other.Context)) return false;

            if (!Equals(MotorInertia, other.MotorInertia)) return false;

            return true;
        }

        public override int GetHashCode() => 
            HashCode.Combine(ConverterDataProvider, MotorProductDataId, Context, MotorInertia);
        
        public IEnumerable<SegmentLoadDataOnMotorOutput> CalculateMotorOutputSegments(
            IEnumerable<LoadSegment> loadSegments,
            double? additionalInertiaMotorSide
        )
        {
            // Consequences are extracted from the context's dictionary on every call.
            MotorConfigurationConsequences configConsequences = Context.ConfigConsequences.ExtractConsequences();

            // The lookup key is the terminal voltage and converter series id from
            // GetMotorAccessKey. A missing repository gives null here.
            MotorProductData motorData = _motorProductsRepository?.GetMotorProduct(GetMotorAccessKey(), CancellationToken.None);
            if (motorData is null)
            {
                return Enumerable.Empty<SegmentLoadDataOnMotorOutput>();
            }

            GearBoxProductData gearBoxData = null;
            GearBoxAdapterProductData gearBoxAdapterData = null;
            if (IsGearedMotor || IsAdapterGearMotor)
            {
                // The gearbox is looked up by its full order number. The result stays null when
                // there is no gearbox repository or no match.
                gearBoxData = _gearboxProductsRepository?.GetGearboxProduct(MotorProductDataId?.GearboxFullOrderNo);

                if (IsAdapterGearMotor)
                {
                    // The adapter lookup uses the gearbox adapter ID selected in the consequences
                    // together with the adapter and gearbox order numbers.
                    gearBoxAdapterData = _adapterProductsRepository?.GetAdapterProduct(configConsequences.SelectedGearboxAdapterID, MotorProductDataId?.AdapterFullOrderNo, MotorProductDataId?.GearboxFullOrderNo);
                }
            }

            // The brake required by the configuration is resolved once and passed to every segment
            // calculation.
            var mechanicalBrakeInMotorOutputsCalculator = MechanicalBrakesHelper.GetMechanicalBrakeRequiredByConfig(DbAdapterForMotors, configConsequences, null);

            // Motor data, gearbox mechanical data (which may be null) and adapter data travel
            // together into each segment calculation.
            var motorProducts = new MotorProducts(motorData, gearBoxData?.MechanicalData, gearBoxAdapterData);

            var motorOutputSegments = new List<SegmentLoadDataOnMotorOutput>();
            // The segments are enumerated once, eagerly. Results keep input order with one output
            // per segment, and empty input gives an empty list.
            foreach (var loadSegment in loadSegments)
            {
                motorOutputSegments.Add(MotorOutputsCalculatorForPrinting.CalculateMotorOutputSegment(
                    loadSegment,
                    additionalInertiaMotorSide,
                    motorProducts,
                    configConsequences,
                    mechanicalBrakeInMotorOutputsCalculator,
                    IsGearedMotor,
                    IsAdapterGearMotor
                ));
            }
            return motorOutputSegments;
        }

        public (double? jMot, double? maxForceOrTorque) GetMotorValuesForLoadCalculation()
        {
            return (null, null);
        }

        /// <summary>
        /// Uses the selected converter series, or the first relevant series when none is selected.
        /// Both the terminal voltage and the series id are then read from that series' voltage
        /// data. Example: no selection, first relevant series 3, voltage data with terminal voltage
        /// 400 and series 3 gives (400, 3). Without voltage data the result is (0, 0). The
        /// converter data provider must be non-null.
        /// </summary>
        internal (double terminalVoltage, int? converterSeriesId) GetMotorAccessKey()
        {
            var converterSeriesId = ConverterDataProvider.GetSelectedConverterSeriesId() ?? ConverterDataProvider.GetRelevantConverterSeriesInfos().FirstOrDefault()?.SeriesId;
            var voltages = ConverterDataProvider.GetVoltagesForConverterSeriesId(converterSeriesId);

            var terminalVoltage = voltages?.TerminalVoltage ?? 0;
            converterSeriesId = voltages?.ConverterSeriesInfo?.SeriesId;

            return (terminalVoltage, converterSeriesId ?? 0);
        }
    }
}
