/*
 * Resolves one selected motor, optionally with a gearbox and adapter, into product data and
 * derives from it the currents, output frequencies, speeds and powers that converter, line module,
 * DC link, power cable and print dimensioning ask for. Each query first gets product data from the
 * motor repository for a terminal voltage and converter series. It then moves the load from the
 * load provider through gearbox output, gearbox input and adapter to the motor shaft, and adjusts
 * the motor data for ambient conditions. Currents and powers are scaled by the motor count before
 * they are returned. Thermal parameters, configuration consequences, output frequencies and max
 * speed data are cached per instance, and clones start with empty caches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Shared.Cable.DomainServices.Interfaces;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.Load;
using Shared.Common.DomainModel.Commons.RampUp;
using Shared.Common.DomainServices.Interfaces;
using Shared.Common.DomainServices.Interfaces.Database;
using Shared.Converter.DomainModel;
using Shared.Converter.DomainServices.Interfaces.Common;
using Shared.Converter.DomainServices.Interfaces.LineModule.Combi;
using Shared.DCLink.DomainServices.Interfaces;
using Shared.DCLink.DomainServices.Interfaces.DomainClasses;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.CurrentMap;
using Shared.Motor.DomainModel.Curves;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.GearedMotor;
using Shared.Motor.DomainModel.MechanicalBrake;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainModel.ThermalParameterData;
using Shared.Motor.DomainModel.VoltageData;
using Shared.Motor.DomainServices.BrakeCalculations;
using Shared.Motor.DomainServices.Checks;
using Shared.Motor.DomainServices.ConfigurationEngine;
using Shared.Motor.DomainServices.CurveBuilding;
using Shared.Motor.DomainServices.Curves;
using Shared.Motor.DomainServices.CurrentCalculations;
using Shared.Motor.DomainServices.EnvironmentalAdjustments;
using Shared.Motor.DomainServices.FrequencyCalculations;
using Shared.Motor.DomainServices.GearBoxCalculations;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.DomainServices.Interfaces.Database;
using Shared.Motor.DomainServices.Interfaces.DomainClasses;
using Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning;
using Shared.Motor.DomainServices.LoadCalculations;
using Shared.Motor.DomainServices.LoadCalculations.Loads4Dimensioning;
using Shared.Motor.DomainServices.LoadCalculations.Loads4Dimensioning.RotaryMotor;
using Shared.Motor.DomainServices.MotorCalculations;
using Shared.Motor.DomainServices.IMotorDomainServicesImplementation.ProductRepositories;
using Shared.Motor.DomainServices.PowerCalculations;
using Shared.Motor.DomainServices.ThermalModel;
using Siemens.Sizer.Significance;
using Siemens.Sizer.Significance.Compare;
using Compare = Siemens.Sizer.Significance.Compare;

namespace Shared.Motor.DomainServices.IMotorDomainServicesImplementation
{
    /// <summary>
    /// Represents the moltor and provides its data and calculated data
    /// </summary>
    public class MotorData : EqualityComparerBase<MotorData>, IMotorData4ConverterDimensioning,
        IMotorDataForLineModuleCombi, IMotorData4DcLink, IMotorDataForPowerCables, IMotorDataForMotorPrint
    {
        #region Fields

        /// <summary>
        /// Database access for motor product data, brakes, current maps, thermal parameters, basic
        /// data and encoder data. It is handed to all three product repositories and passed
        /// unchanged to clones.
        /// </summary>
        private readonly IDBAdapterForMotors _dbAdapterForMotors;
        private readonly IDBAdapterForMotorSeries _dbAdapterForMotorSeries;
        /// <summary>
        /// Identifies the selected motor and, through its gearbox and adapter order numbers,
        /// decides whether gearbox and adapter data must be found. Several public queries treat a
        /// null value as "no motor selected".
        /// </summary>
        private readonly MotorProductDataId _motorProductDataId;
        private readonly MotorDimensioningSpecifications _motorDimensioningSpecifications;
        private readonly GearedSpecificDimSpecs _gearedSpecificDimSpecs;
        /// <summary>
        /// Merged order number and short options string; GetMotorOrderNumberWithShortOptions splits
        /// it on demand, and a null value makes that method and HasMotorEncoder give up early.
        /// </summary>
        private readonly string _primaryOrderNumber;
        private readonly MotorPortfolioSelectionSettings _motorPortfolioSelectionSettings;
        private readonly StandardSupplySystem _stdSupplySystem;

        /// <summary>
        /// The three repositories are built once in the constructor from the fields above, so
        /// changing a specification object afterwards does not rebuild them.
        /// </summary>
        private readonly MotorProductsRepository _motorProductsRepository;
        private readonly GearboxProductsRepository _gearboxProductsRepository;
        private readonly AdapterProductsRepository _adapterProductsRepository;

        /// <summary>
        /// Thermal parameters per motor base product id, filled lazily by GetMotorThermalParameter;
        /// a null database answer is stored as well, so the database is asked at most once per id.
        /// </summary>
        private readonly Dictionary<ProductId, MotorThermalParameterData> _motorThermalParameterCache;
        /// <summary>
        /// Lazily extracted configuration consequences; filled by GetConfigConsequences and read
        /// for brake id, additional inertia and selected gearbox adapter id.
        /// </summary>
        private MotorConfigurationConsequences _motorConfigConsequencesCache;

        /// <summary>
        /// Store output frequencies for maximum frequency determination.
        /// Use the output frequency as cache value.
        /// </summary>
        private readonly Dictionary<(double terminalVoltage, int? FcSeriesId), double?> _motorOutputFrequencyCache;
        /// <summary>
        /// Store motor max speed or inverter max speed.
        /// </summary>
        private readonly Dictionary<(double terminalVoltage, int? FcSeriesId), MotorMaxSpeedDataForConverterDimensioning> _motorMaxSpeedDataCache;

        /// <summary>
        /// Supplies the symmetric load at the gearbox output, the motor count used for scaling, the
        /// tension torque and the DC link load scaling; cloned when the motor data is cloned.
        /// </summary>
        private ILoadDataProviderForRotaryMotors LoadDataProvider { get; }
        private IDeraterFactoryProvider DeraterFactoryProvider { get; }
        private IMotorCurveDataProvider MotorCurveDataProvider { get; }
        private IRatedPointProvider RatedPointProvider { get; }
        private ISystemicDataAtGearboxProvider SystemicDataAtGearboxProvider { get; }
        private IAxisDataForMotors AxisDataForMotors { get; }
        /// <summary>
        /// Public because callers may read it; GetPowerCurve for the DC link uses it to add the
        /// ramp-up and ramp-down power figures to the result.
        /// </summary>
        public IRampUpPowerCalculator RampUpPowerCalculator { get; }
        /// <summary>
        /// May be null; GetConfigConsequences then hands null to ExtractConsequences instead of
        /// calling the provider.
        /// </summary>
        private IMotorConfigConsequenceProvider ConfigConseqProvider { get; }
        #endregion

        /// <summary>
        /// Stores all inputs and derives the repositories from them. The settings and
        /// specifications may be null for the repository setup, because each value read from them
        /// has a fallback.
        /// </summary>
        public MotorData(IDBAdapterForMotors dbAdapterForMotors, IDBAdapterForMotorSeries dbAdapterForMotorSeries,
            MotorProductDataId motorProductDataId, MotorDimensioningSpecifications motorDimensioningSpecifications,
            GearedSpecificDimSpecs gearedSpecificDimSpecs, string primaryOrderNumber,
            MotorPortfolioSelectionSettings motorPortfolioSelectionSettings, StandardSupplySystem stdSupplySystem,
            ILoadDataProviderForRotaryMotors loadDataProvider, IMotorCurveDataProvider motorCurveDataProvider,
            IDeraterFactoryProvider deraterFactoryProvider, IRatedPointProvider ratedPointProvider,
            ISystemicDataAtGearboxProvider systemicDataAtGearboxProvider, IAxisDataForMotors axisDataForMotors,
            IRampUpPowerCalculator rampUpPowerCalculator, IMotorConfigConsequenceProvider configConseqProvider)
        {
            _dbAdapterForMotors = dbAdapterForMotors;
            _dbAdapterForMotorSeries = dbAdapterForMotorSeries;
            _motorProductDataId = motorProductDataId;
            _motorDimensioningSpecifications = motorDimensioningSpecifications;
            _gearedSpecificDimSpecs = gearedSpecificDimSpecs;
            _primaryOrderNumber = primaryOrderNumber;
            _motorPortfolioSelectionSettings = motorPortfolioSelectionSettings;
            _stdSupplySystem = stdSupplySystem;
            // Without portfolio settings the motor repository is set up for
            // MotorSolution.DriveSystem.
            _motorProductsRepository = new MotorProductsRepository(_dbAdapterForMotors, _motorProductDataId,
                _motorDimensioningSpecifications, _motorPortfolioSelectionSettings?.MotorSolution ?? MotorSolution.DriveSystem, _stdSupplySystem);
            // Missing geared specifications or dimensioning specifications give mounting position
            // 0 and lubricant type 0 for gearbox lookups.
            _gearboxProductsRepository = new GearboxProductsRepository(_dbAdapterForMotors, _gearedSpecificDimSpecs?.MountingPosition ?? 0, _motorDimensioningSpecifications?.GearLubricantType ?? 0);
            _adapterProductsRepository = new AdapterProductsRepository(_dbAdapterForMotors);

            // New, empty caches for every instance, so a clone made through InternalClone repeats
            // all lookups instead of sharing results.
            _motorThermalParameterCache = new Dictionary<ProductId, MotorThermalParameterData>();
            _motorOutputFrequencyCache = new Dictionary<(double terminalVoltage, int? FcSeriesId), double?>();
            _motorMaxSpeedDataCache = new Dictionary<(double terminalVoltage, int? FcSeriesId), MotorMaxSpeedDataForConverterDimensioning>();

            LoadDataProvider = loadDataProvider;
            MotorCurveDataProvider = motorCurveDataProvider;
            DeraterFactoryProvider = deraterFactoryProvider;
            RatedPointProvider = ratedPointProvider;
            SystemicDataAtGearboxProvider = systemicDataAtGearboxProvider;
            AxisDataForMotors = axisDataForMotors;
            RampUpPowerCalculator = rampUpPowerCalculator;
            ConfigConseqProvider = configConseqProvider;
        }

        #region Implementation IMotorDataForPowerCables

        /// <summary>
        /// Create a copy of the current MotorData
        /// </summary>
        /// <returns>Cloned MotorData for power cables</returns>
        public IMotorDataForPowerCables Clone()
        {
            // Returns a new MotorData that starts with empty caches; see InternalClone for which
            // inputs are cloned and which are shared.
            return InternalClone();
        }

        #endregion

        #region Implementation ICloneable<IMotorData4ConverterDimensioning>

        /// <summary>
        /// Each interface-specific Clone returns the same kind of object from InternalClone, only
        /// typed to the interface asked for.
        /// </summary>
        IMotorData4ConverterDimensioning ICloneable<IMotorData4ConverterDimensioning>.Clone()
        {
            return InternalClone();
        }

        #endregion

        #region Implementation ICloneable<IMotorData4Converter>
        IMotorData4Converter ICloneable<IMotorData4Converter>.Clone()
        {
            return InternalClone();
        }
        #endregion

        #region Implementation ICloneable<IMotorDataForLineModuleCombi>

        IMotorDataForLineModuleCombi ICloneable<IMotorDataForLineModuleCombi>.Clone()
        {
            return InternalClone();
        }

        private MotorData InternalClone()
        {
            // Specifications, portfolio settings, load provider, axis data, ramp-up calculator and
            // configuration provider are passed as their Clone() results. The DB adapters, the
            // product data id, the supply system and the curve, derater, rated point and systemic
            // data providers are passed as the same references.
            return new MotorData(_dbAdapterForMotors, _dbAdapterForMotorSeries,
                _motorProductDataId, _motorDimensioningSpecifications?.Clone(), _gearedSpecificDimSpecs?.Clone(),
                _primaryOrderNumber, _motorPortfolioSelectionSettings?.Clone(), _stdSupplySystem,
                LoadDataProvider?.Clone(), MotorCurveDataProvider, DeraterFactoryProvider, RatedPointProvider,
                SystemicDataAtGearboxProvider, AxisDataForMotors?.Clone(), RampUpPowerCalculator?.Clone(),
                ConfigConseqProvider?.Clone());
        }

        #endregion

        #region Implementation of EqualityComparerBase<MotorData>

        /// <summary>
        /// Two instances are equal when they are the same object, or when identity data,
        /// specifications, supply system and every provider match. Providers are compared with
        /// EqualityComparer.Default, so a cloned provider matches the original only if its own
        /// Equals says so.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is MotorData otherObject))
                return false;

            if (ReferenceEquals(this, otherObject))
                return true;

            if (!_motorProductDataId.ObjectsEqual(otherObject._motorProductDataId))
                return false;

            if (!_motorDimensioningSpecifications.ObjectsEqual(otherObject._motorDimensioningSpecifications))
                return false;

            // GearedSpecificDimSpecs goes through the default comparer, which handles null on
            // either side and otherwise uses the type's Equals.
            if (!EqualityComparer<GearedSpecificDimSpecs>.Default.Equals(_gearedSpecificDimSpecs,
                otherObject._gearedSpecificDimSpecs))
                return false;

            if (!string.Equals(_primaryOrderNumber, otherObject._primaryOrderNumber))
                return false;

            if (!_motorPortfolioSelectionSettings.ObjectsEqual(otherObject._motorPortfolioSelectionSettings))
                return false;

            if (_stdSupplySystem != otherObject._stdSupplySystem)
                return false;

            // The provider checks run in the same order as the constructor parameters; the first
            // mismatch returns false without checking the rest.
            if (!EqualityComparer<ILoadDataProviderForRotaryMotors>.Default.Equals(LoadDataProvider,
                otherObject.LoadDataProvider))
                return false;

            if (!EqualityComparer<IMotorCurveDataProvider>.Default.Equals(MotorCurveDataProvider,
                otherObject.MotorCurveDataProvider))
                return false;

            if (!EqualityComparer<IDeraterFactoryProvider>.Default.Equals(DeraterFactoryProvider,
                otherObject.DeraterFactoryProvider))
                return false;

            if (!EqualityComparer<IRatedPointProvider>.Default.Equals(RatedPointProvider,
                otherObject.RatedPointProvider))
                return false;

            if (!EqualityComparer<ISystemicDataAtGearboxProvider>.Default.Equals(SystemicDataAtGearboxProvider,
                otherObject.SystemicDataAtGearboxProvider))
                return false;

            if (!EqualityComparer<IAxisDataForMotors>.Default.Equals(AxisDataForMotors, otherObject.AxisDataForMotors))
                return false;

            if (!EqualityComparer<IRampUpPowerCalculator>.Default.Equals(RampUpPowerCalculator,
                otherObject.RampUpPowerCalculator))
                return false;

            if (!EqualityComparer<IMotorConfigConsequenceProvider>.Default.Equals(ConfigConseqProvider,
                otherObject.ConfigConseqProvider))
                return false;

            return true;
        }

        /// <summary>
        /// Adds the identity fields and providers to System.HashCode in a fixed order;
        /// RampUpPowerCalculator, which Equals compares, is not part of the hash.
        /// </summary>
        public override int GetHashCode()
        {
            var hashCode = new HashCode();
            hashCode.Add(_motorProductDataId);
            hashCode.Add(_motorDimensioningSpecifications);
            hashCode.Add(_gearedSpecificDimSpecs);
            hashCode.Add(_primaryOrderNumber);
            hashCode.Add(_motorPortfolioSelectionSettings);
            hashCode.Add(_stdSupplySystem);
            hashCode.Add(LoadDataProvider);
            hashCode.Add(DeraterFactoryProvider);
            hashCode.Add(MotorCurveDataProvider);
            hashCode.Add(RatedPointProvider);
            hashCode.Add(SystemicDataAtGearboxProvider);
            hashCode.Add(AxisDataForMotors);
            hashCode.Add(ConfigConseqProvider);
            return hashCode.ToHashCode();
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Builds voltage data from the terminal and DC link voltage and checks them against the
        /// motor's min voltage, max voltage and max DC link voltage. The merged check counts as
        /// passed only when its summed state is suitable.
        /// </summary>
        private static bool MotorFitsToVoltageRequirements(double terminalVoltage, double dcLinkVoltage, MotorProductData motorProductData)
        {
            var voltageData = new MotorVoltageData(terminalVoltage, dcLinkVoltage);
            var mergedCheckResult = MotorValidationChecks.CheckMotorOrDriveSystemVoltageRequirements(voltageData,
                motorProductData.OperationalData.MinVoltage, motorProductData.OperationalData.MaxVoltage, motorProductData.OperationalData.MaxDcLinkVoltage);
            return mergedCheckResult.SumState.IsResultStateSuitable();
        }

        /// <summary>
        /// Finds the brake in one of two ways. With useConfiguration the brake id from the
        /// configuration is looked up directly. Without it, matching brakes are searched by order
        /// number and short options and narrowed to one by MechanicalBrakesHelper. Returns null
        /// when nothing applies.
        /// </summary>
        private static MechanicalBrakeProductData GetRequiredMechanicalBrake(IDBAdapterForMotors dbAdapterForMotor,
            string brakeId, bool useConfiguration, BrakeRequired? brakeRequiredFromDimSpecs, string motorOrderNumber,
            string motorShortOptions, Action<string> logAction = null)
        {
            MechanicalBrakeProductData brakeProductData = null;
            // A brake counts as required only when the specification has a value other than No; a
            // null value is treated like No.
            var brakeRequired = brakeRequiredFromDimSpecs.HasValue && brakeRequiredFromDimSpecs != BrakeRequired.No;
            if (useConfiguration)
            {
                // With configuration, a non-empty brake id is looked up even when no brake is
                // required. A required brake that cannot be found is logged, not thrown, and null
                // is returned.
                if (!string.IsNullOrEmpty(brakeId))
                {
                    brakeProductData = dbAdapterForMotor.GetMechanicalBrakeById(brakeId);
                }
                if (brakeRequired && brakeProductData == null)
                {
                    logAction?.Invoke($"Required motor brake not found from configuration. ConfigConsequence BrakeId = '{brakeId}'");
                }
            }
            else
            {
                // Without configuration, the database is only searched when a brake is required.
                if (brakeRequired)
                {
                    var matchingBreaks = dbAdapterForMotor.GetMatchingBrakesForMotor(motorOrderNumber, motorShortOptions);
                    brakeProductData = MechanicalBrakesHelper.GetRelevantBrake(motorOrderNumber, motorShortOptions, matchingBreaks);
                }
            }
            return brakeProductData;
        }

        /// <summary>
        /// Calculates the motor currents, required for the converter dimensioning.
        /// All required current data are stored in one record instance.
        /// </summary>
        /// <param name="currentCalcAllowed">Represents whether the current calculation is allowed for this motor</param>
        /// <param name="terminalVoltage">Terminal voltage to use for current calculation</param>
        /// <param name="dcLinkVoltage">Dc link voltage to use for current calculation</param>
        /// <param name="loadsOnMotor">Lpad scenarios to use for current calculation</param>
        /// <param name="motorProductData">Motor product data</param>
        /// <param name="adjustedData">Motor specification values after environmental adjustments</param>
        /// <param name="currentMap">Currents points within the current map</param>
        /// <param name="systemicStallCurrent">Stall current of the whole drive train strand (systemic)</param>
        /// <returns>
        /// Motor currents object
        /// </returns>
        private static MotorCurrentsForConverterDimensioning GetSingleMotorCurrentsForFreqConvDimensioning(bool currentCalcAllowed,
            double terminalVoltage, double dcLinkVoltage, AllLoadsAtStage loadsOnMotor, MotorProductData motorProductData,
            MotorDataAdjusted adjustedData, List<CurrentPointInCurrentMap> currentMap, SZDouble? systemicStallCurrent)
        {
            //Calculate currents with or without course
            var currentsWithCourse = MotorCurrentsCalculator.CalculateMotorCurrentsWithCourse(currentCalcAllowed, terminalVoltage,
                dcLinkVoltage, loadsOnMotor, motorProductData, adjustedData, currentMap, systemicStallCurrent);

            // Computes the currents with their time course, then builds one output frequency per
            // load cycle segment or load point for the same loads. Regular and braking currents
            // are merged, and everything is packed into the converter dimensioning record.
            var motorOutputFrequencies = CalculateOutputFrequencies(motorProductData, loadsOnMotor);
            var mergedCurrents = MotorCurrentsForLoad.MergeMotorCurrentsWithBrakingCurrent(
                    currentsWithCourse.CurrentsForLoads.CurrentsForLoad,
                    currentsWithCourse.CurrentsForLoads.CurrentForElectricalBraking);

            // The course keeps the load cycle's DeltaT, which is null when there is no load cycle,
            // together with the frequency list from CalculateOutputFrequencies.
            var currentCourse = new CurrentCourse(currentsWithCourse.CurrentCourse,
                loadsOnMotor?.LoadCycleAtStage?.DeltaT, motorOutputFrequencies);
            // Absolute max current and electrical braking current come from the unmerged results,
            // the others from the merge. The error flag is true only when the merge reports
            // Unknown for Ok_CurrentCalculable; a null merge result compares unequal to Unknown
            // and gives false.
            return new MotorCurrentsForConverterDimensioning(mergedCurrents?.EffectiveCurrentForLoad,
                currentsWithCourse.CurrentsForLoads.AbsoluteMaxCurrent, mergedCurrents?.MaxRegenerativeCurrent,
                currentsWithCourse.CurrentsForLoads.CurrentForElectricalBraking, mergedCurrents?.MotorStallCurrent,
                adjustedData.RatedCurrentAdjusted, currentCourse, mergedCurrents?.Ok_CurrentCalculable == ValidationResult.Unknown);
        }

        /// <summary>
        /// Calculates the required output frequencies for the given load.
        /// </summary>
        /// <param name="productData">Specific motor product data</param>
        /// <param name="loads">Load to use for calculation</param>
        /// <returns>The output frequency for each load point or for each LoadCycle segment</returns>
        private static IReadOnlyList<double> CalculateOutputFrequencies(MotorProductData productData, AllLoadsAtStage loads)
        {
            // A null load yields an empty list, as does a load that has neither a segmented load
            // cycle nor load characteristics.
            if (loads == null)
            {
                return new List<double>();
            }

            var outputFrequencies = new List<double>();

            //Load cycle available
            if (loads.HasLoadCycleWithSegments() && loads.LoadCycleAtStage != null)
            {
                // A segmented load cycle takes precedence over load characteristics: one frequency
                // per segment, from its average work speed, with 0 where no frequency can be
                // calculated.
                foreach (var segment in loads.LoadCycleAtStage.LoadSegments)
                {
                    var segmentOutputFrequency =
                        FrequencyCalculator.CalculateRequiredOutputFrequencyRotary(productData.BasicData.MotorTechnology,
                            segment.AverageWorkSpeed, productData.OperationalData.RatedFrequency,
                            productData.BasicData.NumberOfPoles, productData.OperationalData.RatedSpeed);
                    outputFrequencies.Add(segmentOutputFrequency.GetValueOrDefault(0));
                }
            }
            //No load cycle, only one operation point with load characteristics
            else if (loads.LoadCharacteristics != null)
            {
                // Without a load cycle, the relevant base load points come first, then the
                // additional base points, then the relevant overload points, then the additional
                // overload points. For example, two relevant base points, one additional base
                // point and one overload point give four entries in that order, each taken from
                // the point's X value as speed.
                var allLoadPointsForCurrentCalc = new List<CurvePoint2D>();

                if (loads.LoadCharacteristics.RelevantBaseloadCurvePointsForCurrentCalculation != null)
                {
                    allLoadPointsForCurrentCalc.AddRange(loads.LoadCharacteristics.RelevantBaseloadCurvePointsForCurrentCalculation);
                }

                if (loads.LoadCharacteristics.AdditionalBaseloadPoints != null)
                {
                    allLoadPointsForCurrentCalc.AddRange(loads.LoadCharacteristics.AdditionalBaseloadPoints);
                }

                foreach (var point in allLoadPointsForCurrentCalc)
                {
                    var outputFrequency = FrequencyCalculator.CalculateRequiredOutputFrequencyRotary(
                          productData.BasicData.MotorTechnology, point.X,
                          productData.OperationalData.RatedFrequency, productData.BasicData.NumberOfPoles,
                          productData.OperationalData.RatedSpeed);
                    outputFrequencies.Add(outputFrequency.GetValueOrDefault(0));
                }

                // Overload points are appended after all base points, so the index of an entry
                // alone tells which group it belongs to only if the group sizes are known.
                var allOverloadPointsForCurrentCalc = new List<CurvePoint2D>();

                if (loads.LoadCharacteristics.RelevantOverloadCurvePointsForCurrentCalculation != null)
                {
                    allOverloadPointsForCurrentCalc.AddRange(loads.LoadCharacteristics.RelevantOverloadCurvePointsForCurrentCalculation);
                }

                if (loads.LoadCharacteristics.AdditionalOverloadPoints != null)
                {
                    allOverloadPointsForCurrentCalc.AddRange(loads.LoadCharacteristics.AdditionalOverloadPoints);
                }

                foreach (var point in allOverloadPointsForCurrentCalc)
                {
                    var outputFrequency = FrequencyCalculator.CalculateRequiredOutputFrequencyRotary(
                        productData.BasicData.MotorTechnology, point.X,
                        productData.OperationalData.RatedFrequency, productData.BasicData.NumberOfPoles,
                        productData.OperationalData.RatedSpeed);
                    outputFrequencies.Add(outputFrequency.GetValueOrDefault(0));
                }
            }

            return outputFrequencies;
        }

        /// <summary>
        /// Calculates the rated motor point based on the given input.
        /// Calculates the loads and results for the motor.
        /// </summary>
        /// <param name="motorProductDataWithThermalParams">Motor product data with thermal parameters</param>
        /// <param name="gearboxProductData">Gearbox product data</param>
        /// <param name="assumedOrSelectedFreqConvSeriesId">Frequency converter series id.
        /// This method is used from Motor and Geared Motor module.
        /// For GearedMotor there are no further selections possible. So asummedOrSelectedFreqenceConvSeriesId in this context collapses to the Selected value</param>
        /// <returns>Loads and results for the chosen motor operation point</returns>
        internal AllLoadsAtStage GetLoadsOnMotor(MotorProductDataWithThermalParameter motorProductDataWithThermalParams, GearBoxProductData gearboxProductData,
            GearBoxAdapterProductData gearboxAdapterProductData, int? assumedOrSelectedFreqConvSeriesId)
        {
            //Calculate systemic data at input of gearbox
            SystemicDataAtGearboxInput sysDataAtGbInput = null;
            // Systemic gearbox data is fetched only when a gearbox is given. It uses the motor
            // base type, the gearbox id and ratio, the converter series, the motor's reference
            // voltage and the lubricant type; the second tuple item is discarded.
            if (gearboxProductData != null)
            {
                (sysDataAtGbInput, _) = SystemicDataAtGearboxProvider.GetSystemicDataAtGearbox(motorProductDataWithThermalParams.MotorProductData.DataId.GetBaseTypeOrderNumber(), motorProductDataWithThermalParams.MotorProductData.DataId.GetBaseTypeShortOptions(),
                    gearboxProductData.GeneralData.Id, gearboxProductData.MechanicalData.Ratio, assumedOrSelectedFreqConvSeriesId, motorProductDataWithThermalParams.MotorProductData.OperationalData.ReferenceVoltage.Value, _motorDimensioningSpecifications?.GearLubricantType);
            }

            // Without a gearbox, sysDataAtGbInput stays null and the rated point comes straight
            // from the motor product data.
            return GetLoadsOnMotorWithSystemicData(motorProductDataWithThermalParams, gearboxProductData, gearboxAdapterProductData, sysDataAtGbInput);
        }

        /// <summary>
        /// Calculates the rated motor point based on the given input.
        /// Calculates the loads and results for the motor.
        /// </summary>
        /// <param name="motorProductDataWithThermalParams">Motor product data with thermal parameters</param>
        /// <param name="gearboxProductData">Gearbox product data</param>
        /// <param name="gearboxAdapterProductData">Gearbox adapter product data input</param>
        /// <param name="systemicDataAtGearboxInput">Systemic data at gearbox input</param>
        /// <returns>Loads and results for the chosen motor operation point</returns>
        internal AllLoadsAtStage GetLoadsOnMotorWithSystemicData(MotorProductDataWithThermalParameter motorProductDataWithThermalParams,
            GearBoxProductData gearboxProductData, GearBoxAdapterProductData gearboxAdapterProductData, 
            SystemicDataAtGearboxInput systemicDataAtGearboxInput)
        {
            //Calculate corrsponding rated motor point
            var ratedPointInput = new MotorRatedPoint(motorProductDataWithThermalParams.MotorProductData.OperationalData.RatedSpeed.Value,
                motorProductDataWithThermalParams.MotorProductData.OperationalData.RatedTorque.Value);
            // Without a gearbox the motor's own rated speed and torque are used. With a gearbox
            // the rated point provider combines them with the systemic N1 and M1 values, which are
            // null if no systemic data was found, and with the planetary gearbox flag from the
            // portfolio.
            var motorRatedPoint = gearboxProductData == null
                ? ratedPointInput
                : RatedPointProvider.GetMotorRatedPoint(motorProductDataWithThermalParams.MotorProductData.OperationalData.RatedSpeed.Value,
                    motorProductDataWithThermalParams.MotorProductData.OperationalData.RatedTorque.Value,
                    systemicDataAtGearboxInput?.RatedSpeedN1.Value, systemicDataAtGearboxInput?.RatedTorqueM1.Value,
                    _motorPortfolioSelectionSettings.GearboxPortfolio.MotorTypeIsPlanetaryDirectGearBoxMotorWithSystemicData);

            //Calculate at motor stage
            var symmetricLoadAtStage = LoadDataProvider.GetSymmetricLoadData(motorRatedPoint.RatedTorque,
                motorRatedPoint.RatedSpeed, gearboxProductData, gearboxAdapterProductData,
                ThermalModelSwitch.UseThermalModel(motorProductDataWithThermalParams, gearboxProductData));

            // The symmetric load describes the load at the output of the drive train;
            // CalculateLoadsAtMotorStage moves it to the motor shaft.
            return CalculateLoadsAtMotorStage(motorProductDataWithThermalParams, gearboxProductData, 
                gearboxAdapterProductData, symmetricLoadAtStage);
        }

        /// <summary>
        /// Moves the load along the drive train in mechanical order: gearbox output to gearbox
        /// input, then through the adapter, then onto the motor. It adds motor, brake and
        /// configuration inertia at the last step. When there is no gearbox or adapter, that step
        /// passes the load through unchanged.
        /// </summary>
        private AllLoadsAtStage CalculateLoadsAtMotorStage(MotorProductDataWithThermalParameter motorProductDataWithThermalParams,
            GearBoxProductData gearboxProductData, GearBoxAdapterProductData gearboxAdapterProductData, AllLoadsAtStage loadsOnGearboxOutput)
        {
            var configConsequences = GetConfigConsequences();

            // The brake is always resolved through the configuration path here, so the
            // configuration's brake id decides which brake inertia is added.
            var brakeProductData = GetRequiredMechanicalBrake(_dbAdapterForMotors, configConsequences?.BrakeId, true,
                _motorDimensioningSpecifications.BrakeRequired,
                motorProductDataWithThermalParams.MotorProductData.OrderNumberAndShortOptionsMerged.OrderNumber,
                motorProductDataWithThermalParams.MotorProductData.OrderNumberAndShortOptionsMerged.ShortOptions);
            // Total inertia is the motor inertia plus the brake inertia and the configuration's
            // additional inertia where those exist.
            var totalInertia = MotorResultsCalculator.GetMotorInertiaWithBrakeAndConfiguration(
                motorProductDataWithThermalParams.MotorProductData.BasicData.MotorInertia,
                brakeProductData?.CatalogData?.Inertia,
                configConsequences?.AdditionalInertia);

            AllLoadsAtStage loadsOnMotor = loadsOnGearboxOutput;
            if (gearboxProductData != null)
            {
                loadsOnMotor = LoadAtStageCalculatorForAllLoads.CalculateLoadsOnGearboxInput(loadsOnGearboxOutput, gearboxProductData,
                    ThermalModelSwitch.UseThermalModel(motorProductDataWithThermalParams, gearboxProductData));
            }

            AllLoadsAtStage loadsOnAdapter = loadsOnMotor;
            if(gearboxAdapterProductData != null)
            {
                loadsOnAdapter = LoadAtStageCalculatorForAllLoads.CalculateLoadsOnAdapterInput(loadsOnMotor,
                    gearboxAdapterProductData.MechanicalData.Inertia, gearboxAdapterProductData.MechanicalData.Eta);
            }

            // The motor stage also takes the motor's pause-reduction flag from its basic data.
            return LoadAtStageCalculatorForAllLoads.CalculateLoadsOnMotor(loadsOnAdapter, totalInertia,
                motorProductDataWithThermalParams.MotorProductData.BasicData.IsPauseReduced);

        }

        /// <summary>
        /// Currents can be calculated only when the motor load has a segmented load cycle, load
        /// characteristics or an electrical braking ramp; a null load never qualifies.
        /// </summary>
        private static bool HasLoadForCurrentCalculation(AllLoadsAtStage loads4Motor) =>
            loads4Motor is not null && (loads4Motor.HasLoadCycleWithSegments() || loads4Motor.LoadCharacteristics != null || loads4Motor.ElectricalBrakingRamp != null);

        /// <summary>
        /// Determine the motor data which are relevant for converter dimensioning.
        /// </summary>
        /// <param name="terminalVoltage">terminal voltage to use for data determination</param>
        /// <param name="fcSeriesId">Converter type the motor currents should be calculated for</param>
        /// <param name="cancellationToken">Abort if the user selects another configuration</param>
        /// <returns>Repository of all motor data required for converter dimensioning</returns>
        public MotorDataForFreqConvDimensioning GetMotorDataForConverterDimensioning(double terminalVoltage, int? fcSeriesId, CancellationToken cancellationToken)
        {
            // motorConnected in the result only reflects whether a motor id is set, so a set id
            // with no matching product yields "connected but not available in database".
            var isMotorSelectionSet = _motorProductDataId != null;

            var productData = _motorProductsRepository.GetMotorProduct((terminalVoltage, fcSeriesId), cancellationToken);
            if (productData == null)
            {
                return new MotorDataForFreqConvDimensioning(null, null, motorAvailableInDatabase: false, 
                    motorConnected: isMotorSelectionSet);
            }

            // The first result argument is passed as null, and the remaining values are read from
            // the product data, with rated power and pulse frequency null when operational data is
            // missing.
            return new MotorDataForFreqConvDimensioning(null!, null,
                true, productData.IsOperationalDataAvailable,
                isMotorSelectionSet, productData.BasicData.SeriesId,
                productData.OperationalData?.RatedPower, productData.BasicData.ShaftHeight,
                productData.BasicData.MotorInertia, productData.OperationalData?.PulseFrequency);
        }

        /// <summary>
        /// Get all relevant current info for one terminal voltage
        /// </summary>
        /// <param name="terminalVoltage"></param>
        /// <param name="converterSeriesId"></param>
        /// <param name="dcLinkVoltage"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        public MotorCurrentsForConverterDimensioning GetMotorCurrentsForTerminalVoltage(double terminalVoltage, int? converterSeriesId, double dcLinkVoltage, CancellationToken cancellationToken)
        {
            // Calculates the currents of one motor and then multiplies them by the motor count
            // from the load provider.
            var motorCurrents = GetSingleMotorCurrentsForTerminalVoltage(terminalVoltage, converterSeriesId, dcLinkVoltage, null, cancellationToken);
            return ApplyMotorCountToCurrents(motorCurrents);
        }

        /// <summary>
        /// Resolves product data for one voltage and converter series and hands it to the shared
        /// current path. Null means no product was found. A product without operational data yields
        /// a result flagged as a calculation error.
        /// </summary>
        private MotorCurrentsForConverterDimensioning GetSingleMotorCurrentsForTerminalVoltage(double terminalVoltage, int? converterSeriesId,
            double dcLinkVoltage, AllLoadsAtStage loadsOnMotor, CancellationToken cancellationToken)
        {
            var productData = _motorProductsRepository.GetMotorProduct((terminalVoltage, converterSeriesId), cancellationToken);
            if (productData == null)
            {
                return null;
            }

            if (!productData.IsOperationalDataAvailable)
            {
                return new MotorCurrentsForConverterDimensioning(currentCalculationErrorOccurred: true);
            }

            // The series id is wrapped so the shared path can read it back for the current map and
            // systemic data; without an id no series info is passed.
            var converterSeriesInfo = converterSeriesId.HasValue ? new ConverterSeriesInfo(converterSeriesId.Value, "") : null;
            var voltages = new CalculatedVoltages(terminalVoltage, null, dcLinkVoltage, converterSeriesInfo);
            return GetSingleMotorCurrentsInternal(voltages, productData, loadsOnMotor, cancellationToken);
        }

        /// <summary>
        /// Get all relevant current info for various terminal voltages. The transition limit dcLinkVoltage must be specified.
        /// </summary>
        /// <param name="voltage4Selected">Voltage which has been selected by the user or assumed during dimensioning</param>
        /// <param name="possibleVoltages">list of possible voltages to consider</param>
        /// <param name="cancellationToken">cancellation token</param>
        /// <returns></returns>
        public MotorCurrentsForConverterDimensioning GetMotorCurrentsForVoltages(CalculatedVoltages voltage4Selected, IEnumerable<CalculatedVoltages> possibleVoltages, CancellationToken cancellationToken)
        {
            // The possible voltages are materialised once, because
            // GetSingleMotorCurrentsForVoltages may search them after the repository lookup.
            var motorCurrents = GetSingleMotorCurrentsForVoltages(voltage4Selected, possibleVoltages?.ToList(), null, cancellationToken);
            return ApplyMotorCountToCurrents(motorCurrents);
        }

        private MotorCurrentsForConverterDimensioning GetSingleMotorCurrentsForVoltages(CalculatedVoltages voltage4Selected, List<CalculatedVoltages> possibleVoltages,
            AllLoadsAtStage loadsOnMotor, CancellationToken cancellationToken)
        {
            var productData = _motorProductsRepository.GetMotorProduct(voltage4Selected, possibleVoltages, cancellationToken);
            if (productData == null)
            {
                return null;
            }

            //productData without operational data are allowed. We need the information for UI only.
            if (!productData.IsOperationalDataAvailable)
            {
                return new MotorCurrentsForConverterDimensioning(currentCalculationErrorOccurred: true);
            }

            var converterSeriesId = productData.OperationalData.FreqConvSeriesId;
            // The caller's selected voltage wins. Otherwise the voltage whose converter series
            // matches the product's series is used, or the first one when the product names no
            // series. For example, with candidates for series 1 and 2 and a product of series 2,
            // the series 2 voltage is chosen.
            var voltages = voltage4Selected ?? (converterSeriesId.HasValue
                ? possibleVoltages.FirstOrDefault(voltage => voltage.ConverterSeriesInfo.SeriesId == converterSeriesId)
                : possibleVoltages.FirstOrDefault());
            if (voltages == null)
            {
                return null;
            }

            return GetSingleMotorCurrentsInternal(voltages, productData, loadsOnMotor, cancellationToken);
        }

        /// <summary>
        /// Shared current path. It fetches thermal parameters, gearbox, adapter, systemic data and
        /// current map, adjusts the motor data, builds the loads if none were passed and finally
        /// calculates the currents. The early returns give null, an error record, or a plain record
        /// without a calculation.
        /// </summary>
        private MotorCurrentsForConverterDimensioning GetSingleMotorCurrentsInternal(CalculatedVoltages voltages, 
            MotorProductData motorProductData, AllLoadsAtStage loadsOnMotor, CancellationToken cancellationToken)
        {
            if (voltages == null)
            {
                return null;
            }

            if (motorProductData == null)
            {
                return null;
            }

            //productData without operational data are allowed. We need the information for UI only.
            if (!motorProductData.IsOperationalDataAvailable)
            {
                return new MotorCurrentsForConverterDimensioning(currentCalculationErrorOccurred:true);
            }

            var dcLinkVoltage = voltages.DcLinkVoltage;
            var terminalVoltage = voltages.TerminalVoltage;
            var converterSeriesId = voltages.ConverterSeriesInfo?.SeriesId;

            var motorThermalParameter = GetMotorThermalParameter(motorProductData.DataId.MotorBaseTypeId.ProductId);
            var motorProductDataWithThermalParams =
                new MotorProductDataWithThermalParameter(motorProductData, motorThermalParameter);

            //
            // Determine systemic data of gearTrain
            //
            var gearboxProductData = GetGearboxProductData();
            // A gearbox order number without gearbox data, and likewise an adapter, returns a
            // record with the error flag false rather than true.
            if (!string.IsNullOrEmpty(_motorProductDataId.GearboxFullOrderNo) && gearboxProductData == null)
            {
                return new MotorCurrentsForConverterDimensioning(currentCalculationErrorOccurred:false);
            }

            var gearboxAdapterProductData = GetAdapterProductData(cancellationToken);
            if (!string.IsNullOrEmpty(_motorProductDataId.AdapterFullOrderNo) && gearboxAdapterProductData == null)
            {
                return new MotorCurrentsForConverterDimensioning(currentCalculationErrorOccurred:false);
            }

            // Systemic gearbox data supplies the stall current at the drive train input, which
            // takes the place of the motor's own stall current below.
            SystemicDataAtGearboxInput sysDataAtGbInput = null;
            if (gearboxProductData != null)
            {
                (sysDataAtGbInput, _) = SystemicDataAtGearboxProvider.GetSystemicDataAtGearbox(motorProductDataWithThermalParams.MotorProductData.DataId.GetBaseTypeOrderNumber(), motorProductDataWithThermalParams.MotorProductData.DataId.GetBaseTypeShortOptions(),
                    gearboxProductData.GeneralData.Id, gearboxProductData.MechanicalData.Ratio, converterSeriesId, motorProductDataWithThermalParams.MotorProductData.OperationalData.ReferenceVoltage.Value, _motorDimensioningSpecifications?.GearLubricantType);
            }

            List<CurrentPointInCurrentMap> currentMap = null;
            // The current map is loaded only for motors whose current calculation method is
            // CurrentMap; it is keyed by base type, connection, the integer part of the frequency
            // and the converter series.
            if (CurrentCalculationMethod.CurrentMap == motorProductData.BasicData.CurrentCalculationMethod)
            {
                //Get current map from DB.
                currentMap = _dbAdapterForMotors.GetCurrentMap4Motor(motorProductData.DataId.GetBaseTypeOrderNumber(),
                    motorProductData.DataId.GetBaseTypeShortOptions(), motorProductData.OperationalData.Connection,
                    (int)motorProductData.OperationalData.Frequency.Value, converterSeriesId);
            }

            // Adjusted data depends on ambient conditions and the given voltages; without motor
            // curve data it is null and the result is flagged as a calculation error.
            var adjustedData = GetAdjustedMotorData(motorProductDataWithThermalParams, gearboxProductData,
                terminalVoltage, dcLinkVoltage);
            if (adjustedData == null)
            {
                return new MotorCurrentsForConverterDimensioning(currentCalculationErrorOccurred: true);
            }

            //Get stall current at drive train input (maybe geared motor) from gearbox provider.
            var stallCurrent = sysDataAtGbInput?.StallCurrent;

            // The power paths pass their own loads; only when none are passed are the loads
            // derived here from the systemic data already fetched.
            if(loadsOnMotor == null)
            {
                loadsOnMotor = GetLoadsOnMotorWithSystemicData(motorProductDataWithThermalParams,
                    gearboxProductData, gearboxAdapterProductData, sysDataAtGbInput);
            }

            // Without any load to evaluate, only the stall current, systemic if known, and the
            // adjusted rated current are reported, and no error is flagged.
            if (!HasLoadForCurrentCalculation(loadsOnMotor))
            {
                return new MotorCurrentsForConverterDimensioning(stallCurrent ?? motorProductData.OperationalData.StallCurrent,
                    adjustedData.RatedCurrentAdjusted, currentCalculationErrorOccurred: false);
            }

            // Whether the motor series allows current calculation is handed on to the calculator
            // rather than stopping the calculation here.
            var currentCalcAllowed = _dbAdapterForMotorSeries.IsCurrentCalculationAllowed(motorProductData.BasicData.SeriesId);
            return GetSingleMotorCurrentsForFreqConvDimensioning(currentCalcAllowed, terminalVoltage, dcLinkVoltage, 
                loadsOnMotor, motorProductData, adjustedData, currentMap, stallCurrent);
        }

        /// <summary>
        /// Get the maximum rated speed based on the frequency converter series ID and on the terminal voltage
        /// </summary>
        /// <param name="terminalVoltage">Maximum terminal voltage of converter</param>
        /// <param name="fcSeriesId">Frequency converter series ID</param>
        /// <param name="cancellationToken">Abort if the user selects another configuration</param>
        /// <returns>Maximum speed of the motor under these conditions</returns>
        public MotorMaxSpeedDataForConverterDimensioning GetMotorMaxSpeedData(double terminalVoltage, int? fcSeriesId, CancellationToken cancellationToken)
        {
            // Results are cached per terminal voltage and converter series; only fully built
            // results are stored, so a null answer is recomputed on the next call.
            if (_motorMaxSpeedDataCache.ContainsKey((terminalVoltage, fcSeriesId)))
            {
                return _motorMaxSpeedDataCache[(terminalVoltage, fcSeriesId)];
            }

            var productData = _motorProductsRepository.GetMotorProduct((terminalVoltage, fcSeriesId), cancellationToken);
            if (productData == null)
            {
                return null;
            }

            if (!productData.IsOperationalDataAvailable)
            {
                return null;
            }

            var motorThermalParameter = GetMotorThermalParameter(productData.DataId.MotorBaseTypeId.ProductId);
            var motorProductDataWithThermalParams = new MotorProductDataWithThermalParameter(productData, motorThermalParameter);

            // A configured gearbox or adapter that cannot be found returns null instead of
            // computing a speed without it.
            var gearboxProductData = GetGearboxProductData();
            if (!string.IsNullOrEmpty(_motorProductDataId?.GearboxFullOrderNo) && gearboxProductData == null)
            {
                return null;
            }

            var gearboxAdapterProductData = GetAdapterProductData(cancellationToken);
            if (!string.IsNullOrEmpty(_motorProductDataId?.AdapterFullOrderNo) && gearboxAdapterProductData == null)
            {
                return null;
            }

            // Loads are built with the converter series as systemic input, matching the series the
            // cache key uses.
            var loads = GetLoadsOnMotor(motorProductDataWithThermalParams, gearboxProductData, gearboxAdapterProductData, fcSeriesId);
            // The adjusted data for the speed limit is computed with a DC link voltage of 0.
            var adjustedData = GetAdjustedMotorData(motorProductDataWithThermalParams, gearboxProductData, terminalVoltage, 0d);
            if (adjustedData == null)
            {
                return null;
            }

            var maxSpeedWithLoadCalculation = loads?.GetMaxWorkSpeed();
            var maxSpeedElecBrakingRamp = loads?.ElectricalBrakingRamp?.LoadSpeed;

            // The larger of the load's max work speed and the braking ramp speed wins, with null
            // treated as 0 in the comparison. For example, 1500 and 1800 give 1800, and 2000 with
            // no ramp gives 2000. When both are null the ramp value, null, is taken.
            var maxSpeedConsideringLoadRamps = Compare.Double.IsGreater(maxSpeedWithLoadCalculation.GetValueOrDefault(), maxSpeedElecBrakingRamp.GetValueOrDefault())
                ? maxSpeedWithLoadCalculation
                : maxSpeedElecBrakingRamp;

            // Only synchronous motors are flagged as torque without field.
            var isTorqueWithoutFieldForMotor = productData.BasicData.MotorTechnology == MotorTechnology.Synchron;
            //Get the converter max speed data
            var motorMaxSpeedData = new MotorMaxSpeedDataForConverterDimensioning(
                maxSpeedConsideringLoadRamps,
                adjustedData.MaxSpeedWithVpm.Value,
                productData.OperationalData.MaxSpeedInv_410?.Value,
                productData.OperationalData.MaxSpeedInv_820?.Value,
                productData.OperationalData.Allow_vpm.GetValueOrDefault(),
                isTorqueWithoutFieldForMotor);

            _motorMaxSpeedDataCache.Add((terminalVoltage, fcSeriesId), motorMaxSpeedData);
            return motorMaxSpeedData;
        }

        private MotorDataAdjusted GetAdjustedMotorData(MotorProductDataWithThermalParameter motorProductDataWithThermalParams,
            GearBoxProductData gearBoxProductData, double terminalVoltage, double dcLinkVoltage)
        {
            // The derater is chosen from the derater providers, the motor with its thermal
            // parameters, the gearbox and the ambient conditions of the portfolio settings.
            var derater2Use = DeraterFactoryHelper.GetDerater2Use(DeraterFactoryProvider, motorProductDataWithThermalParams, gearBoxProductData, _motorPortfolioSelectionSettings.AmbientConditions);

            var motorEnvironmentalAdjustments = new MotorEnvironmentalAdjustments(
                new CurveBuilderFactory(), derater2Use, AxisDataForMotors);

            var voltageData = new MotorVoltageData(terminalVoltage, dcLinkVoltage);

            //Adjustments should be based on ambient condition
            var motorCurveDataContent = GetMotorCurveDataContent(motorProductDataWithThermalParams.MotorProductData,
                gearBoxProductData, terminalVoltage);    //Adjusted curvedata based on ambient conditions
            // Without curve data no adjustment is possible, and every caller treats the resulting
            // null as "data not available".
            if (motorCurveDataContent == null)
            {
                return null;
            }

            // No control mode is passed, and the final flag of DetermineAdjustedMotorData is false
            // on this path.
            ControlMode? controlMode = null;
            
            var motorDataForEnvironmentAdjustments = MotorDataForEnvironmentalAdjustments.InitMotorDataForEnvironmentalAdjustments(
                motorProductDataWithThermalParams.MotorProductData, motorCurveDataContent);
            var adjustedData = motorEnvironmentalAdjustments.DetermineAdjustedMotorData(motorDataForEnvironmentAdjustments,
                motorCurveDataContent, voltageData, controlMode, false);
            return adjustedData;
        }

        private IMotorCurveDataContent GetMotorCurveDataContent(MotorProductData motorProductData, GearBoxProductData gearBoxProductData, double terminalVoltage)
        {
            //Get thermal parameter for GM limitation
            var motorThermalParameter = GetMotorThermalParameter(motorProductData.DataId.MotorBaseTypeId.ProductId);
            // The thermal parameters come from the per-instance cache, so repeating the lookup
            // here costs a dictionary access after the first call.
            var motorProductDataWithThermalParams = new MotorProductDataWithThermalParameter(motorProductData, motorThermalParameter);

            var motorCurveDataContent = MotorCurveDataHelper.GetMotorCurveData(MotorCurveDataProvider,
                motorProductDataWithThermalParams, gearBoxProductData, _stdSupplySystem,
                _motorPortfolioSelectionSettings.AmbientConditions.CommonConditions.AmbientTemperature, terminalVoltage);
            return motorCurveDataContent;
        }

        private MotorThermalParameterData GetMotorThermalParameter(ProductId productId)
        {
            // A null product id returns null without touching the cache, because a null key cannot
            // be stored in a Dictionary.
            if (productId == null)
            {
                return null;
            }

            // The database answer is stored even when it is null, so an id without thermal data is
            // not queried again.
            if (!_motorThermalParameterCache.ContainsKey(productId))
            {
                var thermalParams = _dbAdapterForMotors.GetThermalParameter4Motor(productId);
                _motorThermalParameterCache.Add(productId, thermalParams);
            }

            return _motorThermalParameterCache[productId];
        }

        /// <summary>
        /// Get the maximum required output frequency for one terminal voltage
        /// </summary>
        /// <param name="terminalVoltage">terminal voltage to use for the output frequency determination</param>
        /// <param name="converterSeriesId">Converter series ID</param>
        /// <returns>Maximum output frequency at the given terminal level</returns>
        public double? GetMaximumRequiredOutputFrequency(double terminalVoltage, int? converterSeriesId)
        {
            // Returns null unless product data, operational data, adjusted data, loads and, for
            // current map motors, a non-empty current map are all present.
            var (motorProductData, adjustedMotorData, currentMap, loadsOnMotor) = GetProductDataAndLoads(terminalVoltage, converterSeriesId);
            if (!AreAllDataAvailable((motorProductData, adjustedMotorData, currentMap, loadsOnMotor)))
            {
                return null;
            }

            return MotorResultsCalculator.CalculateMaxRequiredOutputFrequency(loadsOnMotor, motorProductData);
        }

        /// <summary>
        /// Get the relevant output frequency for one terminal voltage
        /// (WorkSpeed of one of the five characteristic points)
        /// </summary>
        /// <param name="terminalVoltage">terminal voltage to use for the output frequency determination</param>
        /// <param name="converterSeriesId">Converter series id</param>
        /// <returns>Maximum output frequency at the given terminal level, which corresponds to workspeed at one of the characteristic points</returns>
        public double? GetFrequencyAtOperationPoint(double terminalVoltage, int? converterSeriesId)
        {
            // Cached per terminal voltage and converter series. A frequency of null is cached too
            // when the loads have no work speed at the operation point, but early null returns are
            // not.
            if (_motorOutputFrequencyCache.ContainsKey((terminalVoltage, converterSeriesId)))
            {
                return _motorOutputFrequencyCache[(terminalVoltage, converterSeriesId)];
            }

            var motorProductData =
                _motorProductsRepository.GetMotorProduct((terminalVoltage, converterSeriesId), CancellationToken.None);
            if (motorProductData == null)
            {
                return null;
            }

            if (!motorProductData.IsOperationalDataAvailable)
            {
                return null;
            }

            var motorThermalParameter = GetMotorThermalParameter(motorProductData.DataId.MotorBaseTypeId.ProductId);
            var motorProductDataWithThermalParams = new MotorProductDataWithThermalParameter(motorProductData, motorThermalParameter);

            GearBoxProductData gearboxProductData = null;
            // The gearbox is read straight from the repository; a configured but unknown gearbox
            // stops the calculation.
            if (!string.IsNullOrEmpty(_motorProductDataId.GearboxFullOrderNo))
            {
                gearboxProductData = _gearboxProductsRepository.GetGearboxProduct(_motorProductDataId.GearboxFullOrderNo);
                if (gearboxProductData == null)
                {
                    //No gearbox data available, no frequency can be calculated
                    return null;
                }
            }

            // The adapter is left out on this path, so its inertia and efficiency do not affect
            // the operation point speed.
            var loadsOnMotor = GetLoadsOnMotor(motorProductDataWithThermalParams, gearboxProductData,
                gearboxAdapterProductData: null, converterSeriesId);

            var workSpeed = loadsOnMotor?.GetWorkSpeedAtOperationPoint();
            double? outputFrequency = null;
            if (workSpeed != null)
            {
                outputFrequency = FrequencyCalculator.CalculateRequiredOutputFrequencyRotary(motorProductData.BasicData.MotorTechnology,
                    workSpeed.Value, motorProductData.OperationalData.RatedFrequency,
                    motorProductData.BasicData.NumberOfPoles, motorProductData.OperationalData.RatedSpeed);
            }

            // Dictionary.Add is safe here because the ContainsKey check above returned early for
            // an existing key.
            _motorOutputFrequencyCache.Add((terminalVoltage, converterSeriesId), outputFrequency);
            return outputFrequency;
        }

        private (MotorProductData motorProductData, MotorDataAdjusted adjustedMotorData, List<CurrentPointInCurrentMap> currentMap, AllLoadsAtStage loadsOnMotor)
            GetProductDataAndLoads(double terminalVoltage, int? converterSeriesId)
        {
            // Product data needs both curves and operational data; otherwise an all-null tuple is
            // returned, which AreAllDataAvailable rejects.
            var motorProductData = _motorProductsRepository.GetMotorProduct((terminalVoltage, converterSeriesId));
            if (motorProductData?.Curves == null || motorProductData.OperationalData == null)
            {
                return (null, null, null, null);
            }
            
            var motorThermalParameter = GetMotorThermalParameter(motorProductData.DataId.MotorBaseTypeId.ProductId);
            var motorProductDataWithThermalParams = new MotorProductDataWithThermalParameter(motorProductData, motorThermalParameter);

            var gearboxProductData = GetGearboxProductData();
            var gearboxAdapterProductData = GetAdapterProductData(CancellationToken.None);

            // Adjusted data uses a DC link voltage of 0, as in GetMotorMaxSpeedData. A configured
            // but missing gearbox or adapter is not rejected here; it is simply null.
            var adjustedMotorData = GetAdjustedMotorData(motorProductDataWithThermalParams,
                gearboxProductData, terminalVoltage, 0d);

            List<CurrentPointInCurrentMap> currentMap = null;
            if (CurrentCalculationMethod.CurrentMap == motorProductData.BasicData.CurrentCalculationMethod)
            {
                currentMap = _dbAdapterForMotors.GetCurrentMap4Motor(motorProductData.DataId.GetBaseTypeOrderNumber(), motorProductData.DataId.GetBaseTypeShortOptions(), 
                    motorProductData.OperationalData.Connection, (int)motorProductData.OperationalData.Frequency.Value, converterSeriesId);
            }

            var loadsOnMotor = GetLoadsOnMotor(
                motorProductDataWithThermalParams, gearboxProductData, gearboxAdapterProductData, converterSeriesId);

            return (motorProductData, adjustedMotorData, currentMap, loadsOnMotor);
        }

        private static bool AreAllDataAvailable((MotorProductData motorProductData, MotorDataAdjusted adjustedMotorData, List<CurrentPointInCurrentMap> currentMap, AllLoadsAtStage loadsOnMotor) dataTuple)
        {
            if (dataTuple.motorProductData == null)
            {
                return false;
            }

            if (!dataTuple.motorProductData.IsOperationalDataAvailable)
            {
                return false;
            }

            if (dataTuple.adjustedMotorData == null)
            {
                return false;
            }

            // A current map is required only for current map motors, and an empty map counts as
            // missing.
            if (dataTuple.motorProductData.BasicData.CurrentCalculationMethod == CurrentCalculationMethod.CurrentMap)
            {
                if (dataTuple.currentMap == null || !dataTuple.currentMap.Any())
                {
                    return false;
                }
            }

            if (dataTuple.loadsOnMotor == null)
            {
                return false;
            }

            return true;
        }


        /// <summary>
        /// Get the output frequency at overload point. The frequency is determined for one terminal voltage
        /// </summary>
        /// <param name="terminalVoltage">terminal voltage to use for the output frequency determination</param>
        /// <param name="dcLinkVoltage">dclink voltage to use for the output frequency determination</param>
        /// <param name="converterSeriesId">converter series id, which is required to determine the current map</param>
        /// <returns>Maximum output frequency at the given terminal level</returns>
        public (double frequency, double power) GetFrequencyAtOverloadPoint(double terminalVoltage, double dcLinkVoltage,
            int? converterSeriesId)
        {
            var (motorProductData, adjustedMotorData, currentMap, loadsOnMotor) = GetProductDataAndLoads(terminalVoltage, converterSeriesId);
            if (!AreAllDataAvailable((motorProductData, adjustedMotorData, currentMap, loadsOnMotor)))
            {
                return (0, 0);
            }

            // A series that does not allow current calculation yields (0, 0), the same as missing
            // data.
            if (!_dbAdapterForMotorSeries.IsCurrentCalculationAllowed(motorProductData.BasicData.SeriesId))
            {
                return (0, 0);
            }

            // The peak point of the standard loads supplies speed as X and load as Y; the current
            // at that point is the first tuple item, the output frequency for its speed the
            // second, with 0 standing in for null values.
            var overloadPoint = loadsOnMotor?.GetPeakLoadPointFromStandardLoads();
            if (overloadPoint?.X != null)
            {
                var currentForOverLoad =
                    CurrentCalculator.CreateCurrentCalculatorForOneSegment(dcLinkVoltage, terminalVoltage, motorProductData, adjustedMotorData, currentMap).GetCurrentForSegment(overloadPoint.X, overloadPoint.Y);
                var outputFrequency = FrequencyCalculator.CalculateRequiredOutputFrequencyRotary(motorProductData.BasicData.MotorTechnology,
                    overloadPoint.X, motorProductData.OperationalData.RatedFrequency,
                    motorProductData.BasicData.NumberOfPoles, motorProductData.OperationalData.RatedSpeed);
                return (currentForOverLoad.GetValueOrDefault(0), outputFrequency.GetValueOrDefault(0));
            }

            return (0, 0);
        }

        /// <summary>
        /// Get the output frequency for additional base load points. The frequency is determined for one terminal voltage
        /// </summary>
        /// <param name="terminalVoltage">terminal voltage to use for the output frequency determination</param>
        /// <param name="dcLinkVoltage">dclink voltage to use for the output frequency determination</param>
        /// <param name="converterSeriesId">converter series id, which is required to determine the current map</param>
        /// <returns>Maximum output frequency at the given terminal level</returns>
        public IList<(double frequency, double power)> GetFrequencyAtAdditionalBaseLoadPoints(double terminalVoltage, 
            double dcLinkVoltage, int? converterSeriesId)
        {
            var (motorProductData, adjustedMotorData, currentMap, loadsOnMotor) = GetProductDataAndLoads(terminalVoltage, converterSeriesId);
            if (!AreAllDataAvailable((motorProductData, adjustedMotorData, currentMap, loadsOnMotor)))
            {
                return new List<(double, double)>();
            }

            if (!_dbAdapterForMotorSeries.IsCurrentCalculationAllowed(motorProductData.BasicData.SeriesId))
            {
                return new List<(double, double)>();
            }

            // Only the additional base load points are used, not the relevant base curve points.
            var allLoadPointsForCurrentCalc = new List<CurvePoint2D>();
            if (loadsOnMotor?.LoadCharacteristics?.AdditionalBaseloadPoints != null)
            {
                allLoadPointsForCurrentCalc.AddRange(loadsOnMotor.LoadCharacteristics.AdditionalBaseloadPoints);
            }
            
            var result = GetCurrentAndFrequencyList(terminalVoltage, dcLinkVoltage, allLoadPointsForCurrentCalc,
                motorProductData, adjustedMotorData, currentMap);
            return result;
        }

        /// <summary>
        /// Get the output frequency at overload point. The frequency is determined for one terminal voltage
        /// </summary>
        /// <param name="terminalVoltage">terminal voltage to use for the output frequency determination</param>
        /// <param name="dcLinkVoltage">dclink voltage to use for the output frequency determination</param>
        /// <param name="converterSeriesId">converter series id, which is required to determine the current map</param>
        /// <returns>Maximum output frequency at the given terminal level</returns>
        public IList<(double frequency, double power)> GetFrequencyAtAdditionalOverloadPoints(double terminalVoltage, 
            double dcLinkVoltage, int? converterSeriesId)
        {
            var (motorProductData, adjustedMotorData, currentMap, loadsOnMotor) = GetProductDataAndLoads(terminalVoltage, converterSeriesId);
            if (!AreAllDataAvailable((motorProductData, adjustedMotorData, currentMap, loadsOnMotor)))
            {
                return new List<(double, double)>();
            }

            if (!_dbAdapterForMotorSeries.IsCurrentCalculationAllowed(motorProductData.BasicData.SeriesId))
            {
                return new List<(double, double)>();
            }

            var allLoadPointsForCurrentCalc = new List<CurvePoint2D>();
            // Only the additional overload points are used; the relevant overload curve points are
            // not included.
            if (loadsOnMotor?.LoadCharacteristics?.AdditionalOverloadPoints != null)
            {
                allLoadPointsForCurrentCalc.AddRange(loadsOnMotor.LoadCharacteristics.AdditionalOverloadPoints);
            }

            return GetCurrentAndFrequencyList(terminalVoltage, dcLinkVoltage, allLoadPointsForCurrentCalc,
                motorProductData, adjustedMotorData, currentMap);
        }

        private static List<(double current, double frequency)> GetCurrentAndFrequencyList(double terminalVoltage, 
            double dcLinkVoltage, List<CurvePoint2D> loadPoints, MotorProductData productData, MotorDataAdjusted adjustedData, List<CurrentPointInCurrentMap> currentMap)
        {
            // Result list
            var currentAndFrequencyList = new List<(double current, double frequency)>(loadPoints.Count);

            // Returns one (current, frequency) pair per point in input order; an empty input gives
            // an empty list. For example, points at speeds 1000 and 2000 give two pairs, with 0
            // wherever the current or frequency cannot be calculated.
            foreach (var point in loadPoints)
            {
                // A new single-segment calculator is created for each point from the same
                // voltages, product data, adjusted data and current map.
                var currentCalculator = CurrentCalculator.CreateCurrentCalculatorForOneSegment(dcLinkVoltage, terminalVoltage, productData, adjustedData, currentMap);
                var currentValue = currentCalculator.GetCurrentForSegment(point.X, point.Y);

                var outputFrequency = FrequencyCalculator.CalculateRequiredOutputFrequencyRotary(productData.BasicData.MotorTechnology,
                    point.X, productData.OperationalData.RatedFrequency,
                    productData.BasicData.NumberOfPoles, productData.OperationalData.RatedSpeed);

                currentAndFrequencyList.Add((currentValue.GetValueOrDefault(0), outputFrequency.GetValueOrDefault(0)));
            }

            return currentAndFrequencyList;
        }

        /// <summary>
        /// Get the output order number with short options.
        /// </summary>
        /// <returns>Return motor order number with short options in merged format.</returns>
        public IOrderNumberWithShortOptions GetMotorOrderNumberWithShortOptions()
        {
            if (_primaryOrderNumber == null)
            {
                return null;
            }

            // The split also returns a third item, which is discarded here.
            var (orderNumber, shortOptions, _) = ArticleWithQuantity.SplitOrderNumberAndShortOptions(_primaryOrderNumber);
            return new OrderNumberWithShortOptions(orderNumber, shortOptions);
        }

        /// <summary>
        /// Get the MotorPowerDataForConverter required for power derating through converter
        /// </summary>
        /// <param name="terminalVoltage">Nominal converter voltage</param>
        /// <param name="converterSeriesId">Converter series ID]</param>
        /// <param name="dcLinkVoltage">DC link voltage, sero for the standard variant</param>
        /// <param name="cancellationToken">Abort if the user selects another configuration</param>
        /// <returns>Motor power data required for power limitation through converter</returns>
        /// <seealso cref="MotorPowerDataForConverter"/>
        public MotorPowerDataForConverter GetPowerCurve(double terminalVoltage, int? converterSeriesId, double dcLinkVoltage, CancellationToken cancellationToken)
        {
            // A missing product is not checked here; the null-conditional lookups carry it to
            // CheckPowerCurveInput, which rejects it before any load is built.
            var productData = _motorProductsRepository.GetMotorProduct((terminalVoltage, converterSeriesId), cancellationToken);

            var thermalParam = GetMotorThermalParameter(productData?.DataId?.MotorBaseTypeId?.ProductId);
            var motorProductDataWithThermalParams = new MotorProductDataWithThermalParameter(productData, thermalParam);

            var gearboxProductData = GetGearboxProductData();
            var gboxAdapterProductData = GetAdapterProductData(cancellationToken);
            // The power curve requires the product, any configured gearbox and adapter,
            // operational data and a voltage fit.
            if (!CheckPowerCurveInput(productData, gearboxProductData, gboxAdapterProductData, terminalVoltage, dcLinkVoltage))
            {
                return null;
            }

            //Calculate loads on motor
            var loadsOnMotor = GetLoadsOnMotor(motorProductDataWithThermalParams, gearboxProductData, gboxAdapterProductData, converterSeriesId);

            // Powers are calculated from the currents for these loads and are then multiplied by
            // the motor count in ApplyMotorCountToPowers.
            var powerOnMotorData = GetPowerDataOnMotor(productData, terminalVoltage, dcLinkVoltage, converterSeriesId, null, loadsOnMotor);
            if (powerOnMotorData == null)
            {
                return null;
            }

            return new MotorPowerDataForConverter(powerOnMotorData.PowerOnMotor, powerOnMotorData.PowerOnMotorLoadPoints, powerOnMotorData.ElectricalBrakePeakPower);
        }

        /// <summary>
        /// Get the MotorPowerDataForConverter required for power derating through converter
        /// </summary>
        /// <param name="terminalVoltage">Nominal converter voltage</param>
        /// <param name="converterSeriesId">Converter series ID]</param>
        /// <param name="dcLinkVoltage">DC link voltage, sero for the standard variant</param>
        /// <param name="loadForDcLink">The load (from profile or movement) and the calculated power points</param>
        /// <param name="thermalTimeConstant">motor thermal time constant</param>
        /// <param name="cancellationToken">Abort if the user selects another configuration</param>
        /// <returns>Motor power data required for power limitation through converter</returns>
        /// <seealso cref="MotorPowerDataForDcLink"/>
        public MotorPowerDataForDcLink GetPowerCurve(double terminalVoltage, int? converterSeriesId, double dcLinkVoltage, 
            (IDiscretizedLoad, ICalculatedLoadPoints) loadForDcLinkTuple,
            double? thermalTimeConstant, CancellationToken cancellationToken)
        {
            (IDiscretizedLoad discretizedLoad, ICalculatedLoadPoints calculatedLoadPoints) loadForDcLink = loadForDcLinkTuple;
            // DC link variant: like the plain GetPowerCurve, but the load cycle can be replaced by
            // the DC link's discretized load before moving it to the motor. It also adds
            // continuous mechanical power and ramp-up power data.
            var productData = _motorProductsRepository.GetMotorProduct((terminalVoltage, converterSeriesId), cancellationToken);

            var thermalParam = GetMotorThermalParameter(productData?.DataId?.MotorBaseTypeId?.ProductId);
            var motorProductDataWithThermalParams = new MotorProductDataWithThermalParameter(productData, thermalParam);

            var gearboxProductData = GetGearboxProductData();
            var gboxAdapterProductData = GetAdapterProductData(cancellationToken);
            if (!CheckPowerCurveInput(productData, gearboxProductData, gboxAdapterProductData, terminalVoltage, dcLinkVoltage))
            {
                return null;
            }

            // The symmetric load is requested at the motor's own rated torque and speed, not at a
            // gearbox-systemic rated point as in GetLoadsOnMotorWithSystemicData.
            var loadsOnMotorInclBrake =  LoadDataProvider.GetSymmetricLoadData(productData?.OperationalData.RatedTorque.Value, productData?.OperationalData.RatedSpeed.Value, gearboxProductData, gboxAdapterProductData, ThermalModelSwitch.UseThermalModel(motorProductDataWithThermalParams, gearboxProductData));

            //Apply count of motors
            loadForDcLink = LoadDataProvider.ApplyMotorCountToDcLinkLoad(loadForDcLink.discretizedLoad, loadForDcLink.calculatedLoadPoints);

            //Overwrite load cycle with discretized load
            if (loadForDcLink.discretizedLoad != null && loadForDcLink.calculatedLoadPoints != null)
            {
                // The load cycle is replaced only when both the discretized load and its
                // calculated points are present and the provider's load already has a load cycle.
                // The braking ramp and mechanical model data are kept from the provider's load.
                if (loadsOnMotorInclBrake?.LoadCycleAtStage != null)
                {
                    // Segments, DeltaT and total duration are rebuilt from the discretized load,
                    // and max values from the calculated points.
                    var (segments, deltaT, totalDuration) = AllLoadsAtStageFactory.CreateRotaryLoadCycleSegments(loadForDcLink.discretizedLoad);
                    var maxValues = LoadCycle4DimensioningMaxValues.CreateFromCalculatedLoadPoints(loadForDcLink.calculatedLoadPoints, true);
                    // Both load-side inertia arguments receive the discretized load's
                    // SumOfInertiaLoadSide, and friction at standstill is flagged whenever its
                    // value is non-zero.
                    loadsOnMotorInclBrake = new AllLoadsAtStage(
                        new RotaryLoadCycleAtStage(segments, maxValues, deltaT, totalDuration,
                            loadForDcLink.discretizedLoad.MaxValues.MinimumConstantWorkSpeed, 
                            loadForDcLink.discretizedLoad.MaxValues.MaximumStaticWorkLoad,
                            loadForDcLink.discretizedLoad.DeltaT, loadForDcLink.discretizedLoad.DistancePerRotation,
                            loadForDcLink.discretizedLoad.FrictionAtStandStill != 0, loadsOnMotorInclBrake.LoadCycleAtStage.MechanicalModelData),
                        loadsOnMotorInclBrake.ElectricalBrakingRamp,
                        loadForDcLink.discretizedLoad.MaxValues.SumOfInertiaLoadSide,
                        loadForDcLink.discretizedLoad.MaxValues.SumOfInertiaLoadSide,
                        loadForDcLink.discretizedLoad.MaxValues.AdditionalInertiaMotorSide,
                        LoadDataProvider.GetTensionTorque());
                }
            }

            // The rebuilt load is taken through gearbox, adapter and motor stages just like the
            // loads from the provider.
            var loadsOnMotor = CalculateLoadsAtMotorStage(motorProductDataWithThermalParams, gearboxProductData,
                                gboxAdapterProductData, loadsOnMotorInclBrake);

            var powerOnMotorData = GetPowerDataOnMotor(productData, terminalVoltage, dcLinkVoltage, converterSeriesId, thermalTimeConstant, loadsOnMotor);
            if (powerOnMotorData == null)
            {
                return null;
            }

            // Ramp-up and ramp-down mechanical and infeed powers are taken from the ramp-up
            // calculator as they are and added to the DC link result.
            var rampUpPower = RampUpPowerCalculator.CalculateRampUp();
            return new MotorPowerDataForDcLink(powerOnMotorData.PowerOnMotor, powerOnMotorData.PowerOnMotorLoadPoints, 
                powerOnMotorData.ElectricalBrakePeakPower, powerOnMotorData.ContinuousMechanicalPower,
                new RampupPowerDataOnMotor(rampUpPower.MaxRampUpMechanicalPower, rampUpPower.MaxRampDownMechanicalPower,
                    rampUpPower.MaxRampUpInfeedPower, rampUpPower.MaxRampDownInfeedPower));
        }

        private bool CheckPowerCurveInput(MotorProductData productData, GearBoxProductData gearboxProductData,
            GearBoxAdapterProductData gearboxAdapterProductData, double terminalVoltage, double dcLinkVoltage)
        {
            // Missing product data, or a configured gearbox or adapter whose data cannot be found,
            // rejects the input.
            if (   productData == null
                || (!string.IsNullOrEmpty(_motorProductDataId.GearboxFullOrderNo) && gearboxProductData == null)
                || (!string.IsNullOrEmpty(_motorProductDataId.AdapterFullOrderNo) && gearboxAdapterProductData == null))
            {
                return false;
            }

            if (!productData.IsOperationalDataAvailable)
            {
                return false;
            }

            // The voltage check runs last, so it is only reached with operational data, from which
            // it reads its limits.
            if (!MotorFitsToVoltageRequirements(terminalVoltage, dcLinkVoltage, productData))
            {
                return false;
            }

            return true;
        }

        private PowerDataOnMotor GetPowerDataOnMotor(MotorProductData productData, double terminalVoltage,
            double dcLinkVoltage, int? converterSeriesId, double? thermalTimeConstant, AllLoadsAtStage loadsOnMotor)
        {
            //Calculate currents
            var motorCurrents = GetSingleMotorCurrentsForTerminalVoltage(terminalVoltage, converterSeriesId, dcLinkVoltage, loadsOnMotor, CancellationToken.None);

            //Calculate power curve from motor currents
            var powerCalc = new PowerCalculator();

            // Motor efficiency defaults to 1 without operational data. The current course and the
            // single-motor max, regenerative, brake-regenerative and effective currents feed the
            // power calculation, with 0 standing in for missing currents.
            var motorPowers = powerCalc.CalculatePowerOnMotorWithMotorEfficiency(loadsOnMotor,
                productData.OperationalData?.Efficiency.Value ?? 1,
                productData.OperationalData?.StallTorque?.Value,
                productData.OperationalData?.StallCurrent?.Value,
                productData.BasicData.StrandResistanceCold?.Value,
                motorCurrents.CurrentCourse?.CurrentValues,
                motorCurrents.MaxCurrent.GetValueOrDefault(0),
                motorCurrents.MaxRegenerativeCurrent.GetValueOrDefault(0),
                motorCurrents.MaxRegenerativeCurrentFromBrake.GetValueOrDefault(0),
                motorCurrents.EffectiveCurrent.GetValueOrDefault(0), thermalTimeConstant:thermalTimeConstant);

            // Powers are scaled by the motor count here, while the currents used above were
            // calculated for one motor.
            return ApplyMotorCountToPowers(motorPowers);
        }

        /// <summary>
        /// Gets the required converter application data of selected motor 
        /// </summary>
        /// <param name="voltage4Selected">Voltage which has been selected by the user or assumed during dimensioning</param>
        /// <param name="possibleVoltages">list of possible voltages to considers</param>
        /// <returns>Motor data required for converter application</returns>
        /// <seealso cref="ConverterApplicationRequirements"/>
        /// <seealso cref="MotorCurrentsForConverterDimensioning"/>
        public ConverterApplicationRequirements GetConverterApplicationRequirements(CalculatedVoltages voltage4Selected, 
            IEnumerable<CalculatedVoltages> possibleVoltages)
        {
            // Currents come back already multiplied by the motor count, while the product data is
            // resolved again for the same voltages.
            var motorCurrents = GetMotorCurrentsForVoltages(voltage4Selected, possibleVoltages, CancellationToken.None);
            var productData = _motorProductsRepository.GetMotorProduct(voltage4Selected, possibleVoltages, CancellationToken.None);

            if(productData == null || motorCurrents == null)
            {
                return null;
            }

            // A product with inverter mounting data is a drive system and must not reach this
            // method; an exception is thrown instead of a result.
            if (productData.OperationalData?.InverterMounting != null)
            {
                throw new InvalidOperationException($"{nameof(GetConverterApplicationRequirements)} must not be called for a DriveSystem");
            }

            // The servo flag in the result comes from the motor type.
            var isServoMotor = productData.BasicData.Type.IsTreatedAsServo();

            return new ConverterApplicationRequirements(motorCurrents.EffectiveCurrent, motorCurrents.MaxCurrent,
                motorCurrents.MaxRegenerativeCurrent, motorCurrents.MotorStallCurrent, motorCurrents.MotorRatedCurrent, isServoMotor);
        }

        /// <summary>
        /// Get the speed control mode of the motor.
        /// </summary>
        public TechnologySpeedControlMode GetSpeedControlMode() { return _motorPortfolioSelectionSettings.SpeedControlMode; }

        /// <summary>
        /// Get the delta T of the load cycle of the motor.
        /// </summary>
        /// <returns>Sampling time of load cycle of the motor.</returns>
        public double? GetLoadCycleDeltaT() { return LoadDataProvider.GetSymmetricLoadData()?.LoadCycleAtStage?.DeltaT;}

        /// <summary>
        /// Get the Total Duration of the Load Cycle of the Motor
        /// </summary>
        /// <returns>Total Duration of the Load Cycle</returns>
        public double? GetLoadCycleTotalDuration() { return LoadDataProvider.GetSymmetricLoadData()?.LoadCycleAtStage?.TotalDuration; }

        /// <summary>
        /// Checks, wheather the motor is a SIZER REL motor.
        /// </summary>
        /// <returns>Return true if motor selection settings is reluctance.</returns>
        public bool IsReluctanceMotor()
        {
            // Without a selected motor, or without basic data for it, the motor does not count as
            // a reluctance motor.
            if (_motorProductDataId != null)
            {
                var motorBasicData = _dbAdapterForMotors.GetMotorBasicData(_motorProductDataId.MotorBaseTypeId);
                if (motorBasicData == null)
                {
                    return false;
                }
                return motorBasicData.MotorTechnology == MotorTechnology.Reluctance;
            }
            return false;
        }


        /// <summary>
        /// Checks if the motor is a motor provided by Siemens or from a 3rd party.
        /// </summary>
        /// <returns>True if the motor data is from Siemens.</returns>
        public bool IsSiemensMotor()
        {
            // Without a selected motor or a known series id the result defaults to true; otherwise
            // the series adapter decides for that series id.
            var motorSeriesId = _motorProductDataId != null ? _dbAdapterForMotors.GetMotorBasicData(_motorProductDataId.MotorBaseTypeId)?.SeriesId : null;
            return motorSeriesId != null ? _dbAdapterForMotorSeries.IsSiemensMotor((int) motorSeriesId) : true;
        }

        /// <summary>
        /// Checks if the motor features an encoder (not a pulse encoder)
        /// </summary>
        /// <returns></returns>
        public bool HasMotorEncoder()
        {
            // The encoder lookup needs order number and short options; without a primary order
            // number or encoder data the answer is false, otherwise the encoder type decides.
            var iOrderNumberWithShortOptions = GetMotorOrderNumberWithShortOptions();
            if (iOrderNumberWithShortOptions == null)
            {
                return false;
            }

            var motorEncoderData = _dbAdapterForMotors.GetMotorEncoderData(iOrderNumberWithShortOptions.Ordernumber, iOrderNumberWithShortOptions.ShortOptions);
            if (motorEncoderData == null)
            {
                return false;
            }
            return motorEncoderData.EncoderType.IsRealMotorEncoder();
        }

        private MotorConfigurationConsequences GetConfigConsequences()
        {
            // The consequences are fetched only while the cache is empty; if extraction gives
            // null, the provider is asked again on the next call.
            if (_motorConfigConsequencesCache == null)
            {
                var rawConsequences = ConfigConseqProvider?.GetConfigurationConsequences(CancellationToken.None);
                _motorConfigConsequencesCache = ExtractMotorConfigurationConsequences.ExtractConsequences(rawConsequences);
            }

            return _motorConfigConsequencesCache;
        }

        /// <summary>
        /// Check if the simple selection is possible or available.
        /// </summary>
        /// <returns>True if there is no load cycle available and the load characteristics is simple selection.</returns>
        public bool IsSimpleMotorSelection()
        {
            // No symmetric load at all counts as simple selection, as do load characteristics
            // flagged simple. A load cycle without load characteristics counts as neither simple
            // nor load characteristic.
            var loadProviderLoads = LoadDataProvider.GetSymmetricLoadData();
            return loadProviderLoads == null
                  || (loadProviderLoads.LoadCharacteristics != null &&
                      loadProviderLoads.LoadCharacteristics.IsSimpleSelection);
        }

        /// <summary>
        /// Check if a load characteristics is available and it's not a simple selection.
        /// </summary>
        /// <returns>True if load characteristics is available and simple selection is not possible.</returns>
        public bool IsLoadCharacteristicLoad()
        {
            // True only when load characteristics exist and are not flagged simple, so it never
            // agrees with IsSimpleMotorSelection when a load is present.
            var loadProviderLoads = LoadDataProvider.GetSymmetricLoadData();
            return loadProviderLoads != null && loadProviderLoads.LoadCharacteristics != null &&
                   !loadProviderLoads.LoadCharacteristics.IsSimpleSelection;
        }


        /// <summary>
        /// Get the motor values of rated torque and rated speed of corresponding operational point.
        /// </summary>
        /// <returns>Returns rated speed and rated torque of the given operational point.</returns>
        public (double? Acceleration, double? Jerk) GetMotorValuesForLoadCalculation()
        {
            // Both values are always null here, so callers get neither acceleration nor jerk from
            // this type.
            return (null, null);
        }

        /// <summary>
        /// Check if a overload current is needed. The overload frequency converter current of a Linemodule should be reduced to 75 % for  motors in mode) of FC Series
        /// </summary>
        /// <returns>Returns false for servo motors, otherwise true.</returns>
        public bool IsOverloadCurrentNeeded()
        {
            // An overload current is needed unless basic data is found for the selected motor and
            // its type is treated as servo; a missing motor or missing data answers true.
            if (_motorProductDataId != null)
            {
                var motorBasicData = _dbAdapterForMotors.GetMotorBasicData(_motorProductDataId.MotorBaseTypeId);
                if (motorBasicData == null)
                {
                    return true;  // no data available
                }
                // Return false only in case of servo motors.
                return !motorBasicData.Type.IsTreatedAsServo();
            }
            return true;
        }

        /// <summary>
        /// Get the relevant motor current at rated voltage and insufficient voltage level.
        /// </summary>
        /// <param name="converterSeriesId">The converter series id to get the relevant max current point from current map. </param>
        /// <param name="terminalVoltage">The terminal voltage to select given motor.</param>
        /// <returns>Returns stall current ,rated current or null values based on current calculation.</returns>
        public SZDouble? GetRelevantMotorCurrent(double terminalVoltage, int? converterSeriesId)
        {
            var productData = _motorProductsRepository.GetMotorProduct((terminalVoltage, converterSeriesId));
            if (productData == null)
            {
                return null;
            }

            // Synchronous motors report the stall current, asynchronous and reluctance motors the
            // rated current, and any other technology null; missing operational data also gives
            // null.
            switch (productData.BasicData.MotorTechnology)
            {
                case MotorTechnology.Synchron:
                    return productData.OperationalData?.StallCurrent;
                case MotorTechnology.Asynchronous:
                    return productData.OperationalData?.RatedCurrent;
                case MotorTechnology.Reluctance:
                    return productData.OperationalData?.RatedCurrent;
                default:
                    return null;
            }
        }


        /// <summary>
        /// Get the RMS motor current, calculated by the power calculator.
        /// </summary>
        /// <param name="terminalVoltage">The terminal voltage to select given motor</param>
        /// <param name="dcLinkVoltage"></param>
        /// <param name="converterSeriesId">The converter series id to select the given motor</param>
        /// <returns>RMS motor current at the given power.</returns>
        public double? GetRMSLoadCurrent(double terminalVoltage, double dcLinkVoltage, int? converterSeriesId)
        {
            // The effective current already includes the motor count applied in
            // GetMotorCurrentsForTerminalVoltage.
            var currentData = GetMotorCurrentsForTerminalVoltage(terminalVoltage, converterSeriesId, dcLinkVoltage, CancellationToken.None);
            return currentData?.EffectiveCurrent;
        }

        /// <summary>
        /// Returns the motor technology (SIZER only, for the moment)
        /// </summary>
        /// <returns></returns>
        public MotorTechnology GetMotorTechnology()
        {
            
            // A null motor id is passed on to the adapter as a null base type id; no basic data
            // gives MotorTechnology.UNKNOWN.
            var motorBasicData = _dbAdapterForMotors.GetMotorBasicData(_motorProductDataId?.MotorBaseTypeId);
            return motorBasicData?.MotorTechnology ?? MotorTechnology.UNKNOWN;
        }

        /// <summary>
        /// Checks if brake is selected for this motor
        /// </summary>
        public bool IsBrakeSelectedOnMotor()
        {
            // Uses the same rule as the brake lookup: selected only when BrakeRequired has a value
            // other than No.
            if (_motorDimensioningSpecifications != null)
            {
                if (_motorDimensioningSpecifications.BrakeRequired != null)
                {
                    return _motorDimensioningSpecifications.BrakeRequired != BrakeRequired.No;
                }
            }
            return false;
        }

        /// <summary>
        /// Gets the motoring and generating power. Both values signs are always positive.
        /// </summary>
        /// <param name="terminalVoltage">The terminal voltage to select given motor</param>
        /// <param name="dcLinkVoltage"></param>
        /// <param name="converterSeriesId">The converter series id to select the given motor.</param>
        /// <returns>motoring and generating power values. Both values signs are always positive.</returns>
        public (double? motoringPower, double? generatingPower) GetMotoringAndGeneratingPower(double? terminalVoltage, double? dcLinkVoltage,
            int? converterSeriesId)
        {
            // Both voltages are needed for the input check, so either being null returns a null
            // pair.
            if (terminalVoltage == null || dcLinkVoltage == null)
            {
                return (null, null);
            }

            var productData = _motorProductsRepository.GetMotorProduct((terminalVoltage.Value, converterSeriesId));
            var thermalParam = GetMotorThermalParameter(productData?.DataId?.MotorBaseTypeId?.ProductId);
            var motorProductDataWithThermalParams = new MotorProductDataWithThermalParameter(productData, thermalParam);

            var gearboxProductData = GetGearboxProductData();
            var gearboxAdapterProductData = GetAdapterProductData(CancellationToken.None);
            // Uses the same input check as the power curves, so a missing product, gearbox,
            // adapter, operational data or voltage fit gives a null pair.
            if (!CheckPowerCurveInput(productData, gearboxProductData, gearboxAdapterProductData, terminalVoltage.Value, dcLinkVoltage.Value))
            {
                return (null, null);
            }

            //Calculate loads on motor
            var loadsOnMotor = GetLoadsOnMotor(motorProductDataWithThermalParams, gearboxProductData, gearboxAdapterProductData, converterSeriesId);

            var powerCalc = new PowerCalculator();
            // The powers come from the loads alone; no currents or efficiency are used here.
            var powers = powerCalc.GetMotoringAndGeneratingPowers(loadsOnMotor);

            double? motoringPower = powers.Motoring;
            double? generatingPower = powers.Generating;

            // Unlike ApplyMotorCountToPowers, the count is applied without a minimum check; for
            // example motoring 5 and generating 2 with a count of 2 give 10 and 4, and a count of
            // 0 gives 0 and 0. Null powers stay null.
            var motorCount = LoadDataProvider.GetCountOfMotors();

            return (motoringPower * motorCount, generatingPower * motorCount);
        }

        /// <summary>
        /// Apply the count of motors to the motor currents. At the moment this operation is only allowed for LineModules.
        /// </summary>
        /// <param name="motorCurrents">Motor currents without multiplication with count of motors.</param>
        /// <returns>Returns the motor currents influenced by the motor count.</returns>
        private MotorCurrentsForConverterDimensioning ApplyMotorCountToCurrents(MotorCurrentsForConverterDimensioning motorCurrents)
        {
            // Null stays null, and a motor count of 0 or 1, or no load provider, returns the input
            // object unchanged.
            if (motorCurrents == null)
            {
                return null;
            }

            var motorCount = LoadDataProvider?.GetCountOfMotors() ?? 0;

            if (motorCount <= 1)
            {
                return motorCurrents;
            }

            // Each course value is multiplied by the count, while DeltaT and output frequencies
            // stay as they are; for example, a count of 3 turns values 4 and 6 into 12 and 18.
            var currentCourse = new CurrentCourse(motorCurrents.CurrentCourse?.CurrentValues?.Select(c => c * motorCount).ToList(),
                motorCurrents.CurrentCourse?.DeltaT, motorCurrents.CurrentCourse?.OutputFrequency);
            // Every current is multiplied by the count; for example, an effective current of 10
            // becomes 30 for three motors. The stall current keeps its significant digits, and the
            // error flag is copied unchanged.
            return new MotorCurrentsForConverterDimensioning(
                motorCurrents.EffectiveCurrent * motorCount,
                motorCurrents.MaxCurrent * motorCount,
                motorCurrents.MaxRegenerativeCurrent * motorCount,
                motorCurrents.MaxRegenerativeCurrentFromBrake * motorCount,
                motorCurrents.MotorStallCurrent == null ? null : new SZDouble(motorCurrents.MotorStallCurrent.Value.Value * motorCount, motorCurrents.MotorStallCurrent.Value.SigDigits),
                motorCurrents.MotorRatedCurrent * motorCount,
                currentCourse,
                motorCurrents.CurrentCalculationErrorOccurred);
        }

        /// <summary>
        /// Apply the count of motors to the motor power. At the moment this operation is only allowed for LineModules.
        /// </summary>
        /// <param name="motorPowers">Motor power without multiplication with count of motors.</param>
        /// <returns>Returns the motor power values influenced by the motor count.</returns>
        private PowerDataOnMotor ApplyMotorCountToPowers(PowerDataOnMotor motorPowers)
        {
            // Same rule as for currents: null stays null, and counts of 0 or 1 return the input
            // unchanged.
            if (motorPowers == null)
            {
                return null;
            }

            var motorCount = LoadDataProvider?.GetCountOfMotors() ?? 0;

            if (motorCount <= 1)
            {
                return motorPowers;
            }

            // Each power sample, each load point power, the electrical brake peak power and the
            // continuous mechanical power are multiplied by the count.
            var powerOnMotor = motorPowers.PowerOnMotor.Select(p => p * motorCount).ToList();
            var powerFromLoadPoints = motorPowers.PowerOnMotorLoadPoints.Select(p => p * motorCount).ToList();
            var electricalBrakePeakPower = motorPowers.ElectricalBrakePeakPower * motorCount;
            return new PowerDataOnMotor(powerOnMotor, powerFromLoadPoints, electricalBrakePeakPower, motorPowers.ContinuousMechanicalPower * motorCount);
        }

        #region Gearbox and adapter specific methods

        private GearBoxProductData GetGearboxProductData()
        {
            // Without a gearbox order number no gearbox is looked up, and null means "no gearbox"
            // rather than "not found".
            if (string.IsNullOrEmpty(_motorProductDataId?.GearboxFullOrderNo))
            {
                return null;
            }

            return _gearboxProductsRepository.GetGearboxProduct(_motorProductDataId.GearboxFullOrderNo);
        }

        private GearBoxAdapterProductData GetAdapterProductData(CancellationToken cancellationToken)
        {
            // An adapter is looked up only when an adapter order number is set, using the
            // configuration's selected adapter id together with the adapter and gearbox order
            // numbers.
            if (string.IsNullOrEmpty(_motorProductDataId?.AdapterFullOrderNo))
            {
                return null;
            }

            var configConsequences = GetConfigConsequences();
            return _adapterProductsRepository.GetAdapterProduct(configConsequences?.SelectedGearboxAdapterID, _motorProductDataId?.AdapterFullOrderNo, _motorProductDataId?.GearboxFullOrderNo);
        }

        GearBoxProductData IMotorDataForMotorPrint.GetGearboxProductData(string gearboxFullOrderNo)
        {
            // Looks up any order number passed in, independent of the selected gearbox in the
            // product data id.
            return _gearboxProductsRepository.GetGearboxProduct(gearboxFullOrderNo);
        }

        #endregion

        #endregion
    }
}
