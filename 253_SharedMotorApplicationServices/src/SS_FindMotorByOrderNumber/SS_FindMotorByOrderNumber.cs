/*
 * Looks up a rotary motor from a base-type order number plus short options and, where it can,
 * attaches a product configuration. The input and result types are immutable, cloneable value
 * objects; the service job turns one into the other, and SS_FindMotorByOrderNumber hands that job
 * to the shared service base. Execute validates the order number, queries matching motor products,
 * derives voltage data for their series, and picks one product. It then asks the configurator for
 * a configuration, retrying once with the brake requirement inverted and finally with the
 * product's own order number. Every exit reports whether the input was valid and whether that last
 * fallback produced the configuration.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons;
using Shared.Common.DomainServices.Commons.Helpers;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.DomainServices.Interfaces.Database;
using Shared.Motor.DomainServices.MotorCalculations;
using Shared.Motor.DomainServices.MotorVoltage;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.ConfigurationEngineInterface.Implementation;
using Siemens.Sizer.Significance;
using IOrderNumbers = Siemens.Sizer.ConfigurationEngineInterface.IOrderNumbers;
using OrderNumbers = Siemens.Sizer.ConfigurationEngineInterface.Implementation.OrderNumbers;
using OrderNumberOperations = Shared.Common.DomainModel.Commons.OrderNumberOperations;

namespace Shared.Motor.ApplicationServices.SS_FindMotorByOrderNumber
{
    /// <summary>
    /// Same layout as the geared-motor input, but keyed by a base-type order number and typed to
    /// MotorDimensioningSpecifications; Equals and GetHashCode cover all eight properties.
    /// </summary>
    public class FindMotorByOrderNumberInput : EqualityComparerBase<FindMotorByOrderNumberInput>, ICloneable<FindMotorByOrderNumberInput>
    {
        public FindMotorByOrderNumberInput(string baseTypeOrderNumber, IList<string> shortOptions, MotorPortfolioSelectionSettings motorPortfolioSettings,
           MotorDimensioningSpecifications motorDimensioningSpecifications, IConfigInputBuilder configInputBuilder, CultureInfo cultureInfo,
           IConverterDataProvider converterDataProvider, IAxisDataForMotors axisDataForMotors) 
        {
            BaseTypeOrderNumber = baseTypeOrderNumber;
            ShortOptions = shortOptions;
            MotorPortfolioSettings = motorPortfolioSettings;
            MotorDimensioningSpecifications = motorDimensioningSpecifications;
            ConfigInputBuilder = configInputBuilder;
            CultureInfo = cultureInfo;
            ConverterDataProvider = converterDataProvider;
            AxisDataForMotors = axisDataForMotors;

        }
        public string BaseTypeOrderNumber { get; }
        
        public IList<string> ShortOptions { get; }


        public MotorPortfolioSelectionSettings MotorPortfolioSettings { get; }

        public MotorDimensioningSpecifications MotorDimensioningSpecifications { get; }

        public IConverterDataProvider ConverterDataProvider { get; }


        public IAxisDataForMotors AxisDataForMotors { get; }

        public IConfigInputBuilder ConfigInputBuilder { get; }

        public CultureInfo CultureInfo { get; }

        /// <summary>
        /// The clone shares the BaseTypeOrderNumber string and the ShortOptions list with this
        /// instance, while every other non-null member is cloned. Execute therefore works on the
        /// copy without touching the caller's nested objects.
        /// </summary>
        public FindMotorByOrderNumberInput Clone()
        {
            var clonedMotorPortfolioSettings = MotorPortfolioSettings == null ? null : MotorPortfolioSettings.Clone();
            var clonedMotorDimensioningspecifications = MotorDimensioningSpecifications == null ? null : MotorDimensioningSpecifications.Clone();
            var clonedCultureInfo = CultureInfo == null ? null : CultureInfo.Clone() as CultureInfo;

            return new FindMotorByOrderNumberInput(BaseTypeOrderNumber,
                ShortOptions,
                clonedMotorPortfolioSettings,
                clonedMotorDimensioningspecifications,
                ConfigInputBuilder?.Clone(),
                clonedCultureInfo,
                ConverterDataProvider?.Clone(),
                AxisDataForMotors?.Clone());
        }


        /// <inheritdoc />
        public override bool Equals(object obj)
        {
            // The same reference returns true immediately.
            if (ReferenceEquals(this, obj)) return true;

            // A null argument or one of another type returns false.
            if (!(obj is FindMotorByOrderNumberInput))
            {
                return false;
            }

            var compareData2 = (FindMotorByOrderNumberInput)obj;

            // BaseTypeOrderNumber
            if (BaseTypeOrderNumber != compareData2.BaseTypeOrderNumber)
            {
                return false;
            }

            // ShortOptions
            if(!ShortOptions.SequenceEqualSafe(compareData2.ShortOptions)) 
            {
                return false;
            }

            // MotorPortfolioSettings
            if (!EqualityComparer<MotorPortfolioSelectionSettings>.Default.Equals(MotorPortfolioSettings, compareData2.MotorPortfolioSettings))
            {
                return false;
            }

            // MotorDimensioningSpecifications
            if (!EqualityComparer<MotorDimensioningSpecifications>.Default.Equals(MotorDimensioningSpecifications, compareData2.MotorDimensioningSpecifications))
            {
                return false;
            }

            // ConfigInputBuilder
            if (!EqualityComparer<IConfigInputBuilder>.Default.Equals(ConfigInputBuilder, compareData2.ConfigInputBuilder))
            {
                return false;
            }

            // CultureInfo
            if (CultureInfo == null && compareData2.CultureInfo != null || CultureInfo != null && compareData2.CultureInfo == null)
            {
                return false;
            }
            // Both cultures are either set or null at this point; the null pair skips this check
            // and counts as equal.
            if (CultureInfo != null && !CultureInfo.Equals(compareData2.CultureInfo))
            {
                return false;
            }

            // ConverterDataProvider
            if (!EqualityComparer<IConverterDataProvider>.Default.Equals(ConverterDataProvider, compareData2.ConverterDataProvider))
            {
                return false;
            }

            // AxisDataForMotors
            if (!EqualityComparer<IAxisDataForMotors>.Default.Equals(AxisDataForMotors, compareData2.AxisDataForMotors))
            {
                return false;
            }

            return true;
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // Hashes the same values Equals compares, so equal inputs share a hash.
            return HashCode.Combine(
                   BaseTypeOrderNumber,
                   ShortOptions.GetEnumerableHashCode(),
                   MotorPortfolioSettings,
                   MotorDimensioningSpecifications,
                   ConfigInputBuilder,
                   CultureInfo,
                   EqualityComparer<IConverterDataProvider>.Default.GetHashCode(ConverterDataProvider),
                   EqualityComparer<IAxisDataForMotors>.Default.GetHashCode(AxisDataForMotors));
        }
    }

    /// <summary>
    /// Output of the search: the built motor data and configuration (either may be null), whether
    /// the order number passed validation, and whether the configuration came from the chosen
    /// product's own order number instead of the one merged from the request.
    /// </summary>
    public class FindMotorByOrderNumberResult : EqualityComparerBase<FindMotorByOrderNumberResult>, ICloneable<FindMotorByOrderNumberResult>
    {
        public FindMotorByOrderNumberResult(MotorBaseTypeData rotaryMotorBaseTypeSolution, IConfiguration configuration, 
            bool isInputValid, bool isAlternativeProduct)
        {
            RotaryMotorBaseTypeSolution = rotaryMotorBaseTypeSolution;
            Configuration = configuration;
            IsInputValid = isInputValid;
            IsAlternativeProduct = isAlternativeProduct;
        }

        public MotorBaseTypeData RotaryMotorBaseTypeSolution { get; }

        public IConfiguration Configuration { get; }

        public bool IsInputValid { get; }

        public bool IsAlternativeProduct { get; }

        /// <summary>
        /// Both reference members are cloned only when set; the two flags are copied by value.
        /// </summary>
        public FindMotorByOrderNumberResult Clone()
        {
            var clonedRotaryMotorBaseTypeSolution = RotaryMotorBaseTypeSolution == null ? null : RotaryMotorBaseTypeSolution.Clone();
            var clonedConfiguration = Configuration == null ? null : Configuration.Clone();
            return new FindMotorByOrderNumberResult(clonedRotaryMotorBaseTypeSolution, clonedConfiguration, IsInputValid, IsAlternativeProduct);
        }


        /// <inheritdoc />
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj)) return true;

            // A null argument or one of another type returns false.
            if (obj == null || !(obj is FindMotorByOrderNumberResult)) return false;

            var compareData2 = (FindMotorByOrderNumberResult)obj;


            if (!EqualityComparer<MotorBaseTypeData>.Default.Equals(RotaryMotorBaseTypeSolution, compareData2.RotaryMotorBaseTypeSolution))
            {
                return false;
            }
            // Configuration is compared by hand: mismatched nullness fails first, then Equals
            // decides for two set values.
            if (Configuration == null && compareData2.Configuration != null || Configuration != null && compareData2.Configuration == null)
            {
                return false;
            }
            if (Configuration != null && !Configuration.Equals(compareData2.Configuration))
            {
                return false;
            }

            if (IsAlternativeProduct != compareData2.IsAlternativeProduct)
            {
                return false;
            }

            if (IsInputValid != compareData2.IsInputValid)
            {
                return false;
            }


            return true;
        }


        /// <inheritdoc />
        public override int GetHashCode()
        {
            // Hashes the four values that Equals compares.
            return HashCode.Combine(
                RotaryMotorBaseTypeSolution,
                Configuration,
                IsAlternativeProduct,
                IsInputValid);
        }
    }


    /// <summary>
    /// Runs one search request. The database adapter, configurator, voltage determinator and
    /// dimensioning checks are injected once and stay fixed for the job's lifetime.
    /// </summary>
    public class FindMotorByOrderNumberServiceJob : ServiceJobExBase<FindMotorByOrderNumberInput, FindMotorByOrderNumberResult>
    {
        private readonly IDBAdapterForMotors _dbAdapterForMotor;
        private readonly IConfigurator _configurator;
        private readonly IMotorVoltageDeterminator _motorVoltageDeterminator;

        /// <summary>
        /// Handed with the dimensioning specifications to FindMotorProduct2Use when one product is
        /// picked from the candidates.
        /// </summary>
        private IMotorDimSpecChecks MotorDimSpecChecks { get; }


        public FindMotorByOrderNumberServiceJob(
            IServiceInfrastructure serviceInfrastructure,
            IDBAdapterForMotors dbAdapterForMotor, 
            IConfigurator configurator, 
            IMotorDimSpecChecks motorDimSpecChecks, 
            IMotorVoltageDeterminator motorVoltageDeterminator) : base(serviceInfrastructure)
        {
            _dbAdapterForMotor = dbAdapterForMotor;
            _configurator = configurator;
            MotorDimSpecChecks = motorDimSpecChecks;
            _motorVoltageDeterminator = motorVoltageDeterminator;
        }
        

        /// <inheritdoc />
        public override FindMotorByOrderNumberResult Execute(FindMotorByOrderNumberInput input, CancelableProgress<int> progress, CancellationToken cancelToken)
        {
            // An empty or malformed base-type order number ends the search at once, with
            // IsInputValid false and no motor data.
            if (!CheckInputParameters(input))
            {
                return new FindMotorByOrderNumberResult(null, null, false, false);
            }

            // --> Create a clone of the passed input since the object will be changed in process
            var clone = input.Clone();

            // Queries products for the cloned order number within the portfolio settings, passing
            // the token so the query can observe cancellation.
            var motorProducts = _dbAdapterForMotor.GetMotorsWithMatchingOrderNumber(clone.BaseTypeOrderNumber, clone.MotorPortfolioSettings, cancelToken);

            // A null or empty product list is a valid request with no match, so the result has
            // IsInputValid true and nothing else.
            if (motorProducts == null || !motorProducts.Any())
            {
                // return empty result but with a valid input
                return new FindMotorByOrderNumberResult(null, null, true, false);
            }

            // One series id per product, with duplicates kept. The voltage step works on these
            // ids, and a product is later matched to voltage data by the same id.
            var motorSeriesIds = motorProducts.Select(entry => entry.BasicData.SeriesId).ToList();

            // build table of voltage relevant properties and their results for each motor series. (this is needed for the matching between product and voltage data later.)

            var motorVoltageData = _motorVoltageDeterminator.CalculateAllRelevantMotorVoltageDataSets(motorSeriesIds, clone.ConverterDataProvider);

            // A cancelled token throws OperationCanceledException here instead of producing a
            // result; the later checks behave the same way.
            cancelToken.ThrowIfCancellationRequested();

            // The supply-voltage calculation runs only as a fallback, when the full calculation
            // returns null or nothing.
            if (motorVoltageData == null || !motorVoltageData.Any())
            {
                // try to find a solution for given voltage
                motorVoltageData =
                    _motorVoltageDeterminator.CalculateMotorVoltageDataSetFromSupplyVoltage(motorSeriesIds, clone.ConverterDataProvider);
            }

            // If both voltage paths come up empty, no series fits, and the result is valid but
            // carries no motor.
            if (motorVoltageData == null || !motorVoltageData.Any())
            {
                //there is no fitting motor series for the whole input
                return new FindMotorByOrderNumberResult(null, null, true, false);
            }

            // Chooses a single product from the candidates using the short options, dimensioning
            // specs, voltage data, dimensioning checks and axis data; null means none fits.
            var motorProductData2Use = MotorOrderNumberSearchHelper.FindMotorProduct2Use(motorProducts, 
                clone.ShortOptions, 
                clone.MotorDimensioningSpecifications, 
                motorVoltageData,
                MotorDimSpecChecks,
                clone.AxisDataForMotors);

            if (motorProductData2Use == null)
            {
                // no valid order number found
                return new FindMotorByOrderNumberResult(null, null, true, false);
            }

            // This is null when no voltage data set matches the chosen product's series; the motor
            // is then built without a converter series.
            var assumedMotorVoltageData = motorVoltageData.FirstOrDefault(v => v.MotorSeriesId == motorProductData2Use.BasicData.SeriesId);
            
            // Build ManufacturerInfo
            var manufacturerInfo = input.AxisDataForMotors.GetMotorSeriesManufacturerInfo(motorProductData2Use.BasicData.SeriesId);

            // --> Build Order number (for Configuration)
            var newOrderNr = OrderNumberHelper.GetOrderNumbersFromInputAndProductData(
                clone.BaseTypeOrderNumber,
                clone.ShortOptions,
                motorProductData2Use.OrderNumberAndShortOptionsMerged.OrderNumber,
                OrderNumberOperations.SplitShortOptions(motorProductData2Use.OrderNumberAndShortOptionsMerged.ShortOptions),
                motorProductData2Use.OrderNumberAndShortOptionsMerged.ExtensionTexts);

            
            // --> Build config input for ProductId
            var configInput = clone.ConfigInputBuilder.CreateConfigInputForProduct(motorProductData2Use.DataId);

            // Without a config input for the chosen product's DataId, the motor data is still
            // returned, with no configuration and IsAlternativeProduct false.
            if (configInput == null)
            {
                // return motor-solution without configuration
                return new FindMotorByOrderNumberResult(BuildMotorBaseTypeDataFromMotorProductData(motorProductData2Use, assumedMotorVoltageData, manufacturerInfo), null,
                    true, false);
            }


            // --> Get formatted order number based on order number and short options based on user input validation. Note: it is possible that the order number provides incorrect short options.
            var configuration = _configurator.GetConfiguration(newOrderNr, configInput.ConfigContext, clone.CultureInfo, cancelToken);

            cancelToken.ThrowIfCancellationRequested();

            // --> For motors it is possible that the user selected a short option combination that is not allowed together. In that case we have to try the other way around. (e.g. brake needed for a motor which is inherently braked without brake)
            if (configuration.ResultStatus.State == ResultState.Invalid)
            {
                
                // The retry needs a MotorBrakeRequired entry. A null context or dictionary makes
                // the null-conditional chain yield null, which fails the == true test and skips
                // the retry.
                if (configInput.ConfigContext?.ContextDictionary?.ContainsKey(ConfigContextList.MotorBrakeRequired) == true )
                {
                    // The entry must hold a bool; any other value leaves the invalid configuration
                    // unchanged.
                    if (configInput.ConfigContext.ContextDictionary[ConfigContextList.MotorBrakeRequired] is bool brakeRequired)
                    {
                        // Works on a cloned context so the original, which StartConfiguration
                        // reuses below, keeps the request's brake flag. For example, true becomes
                        // false only in the copy.
                        var newConfigContext = configInput.ConfigContext.Clone();
                        newConfigContext.ContextDictionary[ConfigContextList.MotorBrakeRequired] = !brakeRequired;

                        // The retried result replaces the first one whatever its state, so the
                        // check below sees only the latest attempt.
                        configuration = _configurator.GetConfiguration(newOrderNr, newConfigContext, clone.CultureInfo, cancelToken);
                    }
                }
                
            }

            // Any state other than Invalid is accepted, whether it came from the first attempt or
            // the brake retry; both used the order number merged from the request and product
            // data.
            if (configuration.ResultStatus.State != ResultState.Invalid)
            {
                return new FindMotorByOrderNumberResult(BuildMotorBaseTypeDataFromMotorProductData(motorProductData2Use, assumedMotorVoltageData, manufacturerInfo),
                    configuration, true, false);
            }


            cancelToken.ThrowIfCancellationRequested();

            // --> Build configuration for original state if both options are not valid.
            var orderOperations = new OrderNumberOperations(motorProductData2Use.OrderNumberAndShortOptionsMerged.OrderNumber, 
                OrderNumberOperations.SplitShortOptions(motorProductData2Use.OrderNumberAndShortOptionsMerged.ShortOptions));

            // The request's short options are dropped here: the order number is rebuilt only from
            // the product's stored order number and short options, and the same string goes into
            // the first and third argument.
            newOrderNr = new OrderNumbers(orderOperations.GetOrderNumberWithShortOptionsAsString(),null, orderOperations.GetOrderNumberWithShortOptionsAsString());

            // StartConfiguration, rather than GetConfiguration, runs with the original context, so
            // a brake flag inverted during the retry does not carry over.
            var originalConfiguration = _configurator.StartConfiguration(newOrderNr, configInput.ConfigContext, clone.CultureInfo, cancelToken);

            cancelToken.ThrowIfCancellationRequested();

            // A non-invalid result here sets IsAlternativeProduct to true, telling the caller that
            // the configuration follows the product's own order number, not the requested one.
            if (originalConfiguration.ResultStatus.State != ResultState.Invalid)
            {
                return new FindMotorByOrderNumberResult(BuildMotorBaseTypeDataFromMotorProductData(motorProductData2Use, assumedMotorVoltageData, manufacturerInfo), 
                    originalConfiguration, true, true);
            }

            // When every attempt is invalid, the motor data is still returned, but with no
            // configuration and IsAlternativeProduct false.
            return new FindMotorByOrderNumberResult(BuildMotorBaseTypeDataFromMotorProductData(motorProductData2Use, assumedMotorVoltageData, manufacturerInfo), null, true, false);
        }

        

        /// <summary>
        /// Accepts only a non-empty order number that also passes the base-type format check; the
        /// input object itself is dereferenced, so it must not be null.
        /// </summary>
        private static bool CheckInputParameters(FindMotorByOrderNumberInput input)
        {
            if(string.IsNullOrEmpty(input.BaseTypeOrderNumber) || !OrderNumberOperations.IsBaseTypeOrderNumberValid(input.BaseTypeOrderNumber))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Maps the product data and optional voltage data into MotorBaseTypeData. Gear values are
        /// set to zero or null, and all dimensioning and braking results are Irrelevant or empty.
        /// </summary>
        private static MotorBaseTypeData BuildMotorBaseTypeDataFromMotorProductData(MotorProductData motorProductData, MotorVoltageData voltageData, ManufacturerInfo manufacturerInfo)
        {

            var motorProductDataId = motorProductData.DataId;
            var motorSeriesName = motorProductData.BasicData.SeriesName;
            var motorType = motorProductData.BasicData.InternalMotorType;
            var deviceVersion = motorProductData.BasicData.DeviceVersion;
            // The full order number including extension texts, whereas orderNumberWith below holds
            // only the merged order number without them.
            var orderNumber = OrderNumberOperations.GetCompleteOrderNumberWithExtensionTexts(motorProductData.OrderNumberAndShortOptionsMerged);
            var orderNumberWith =  motorProductData.OrderNumberAndShortOptionsMerged.OrderNumber;
            var motorOrderIdent = motorProductData.OperationalData.Ident;
            var coolingMethod = motorProductData.BasicData.CoolingMethod;
            var ratedPower = motorProductData.OperationalData.RatedPower;
            var ratedPowerCatalog = motorProductData.OperationalData.RatedPowerCatalog;
            // The frequency is cast to a nullable SZDouble to match what the MotorBaseTypeData
            // constructor expects.
            var frequency = (SZDouble?)motorProductData.OperationalData.Frequency;
            var ratedTorque = motorProductData.OperationalData.RatedTorque;
            // A missing max torque becomes 0 rather than null.
            var maxTorque = motorProductData.OperationalData.MaxTorque ?? new SZDouble(0);
            var stallTorque = motorProductData.OperationalData.StallTorque;
            var ratedSpeed = motorProductData.OperationalData.RatedSpeed;
            var maxSpeed = motorProductData.OperationalData.MaxSpeed;
            // No maximum gear speed, and gear efficiency and ratio of 0, since this result
            // describes a motor with no gear attached.
            var maxSpeedGear = default(double?);
            var gearEfficiency = new SZDouble(0);
            var gearRatio = new SZDouble(0);
            var stallCurrent = motorProductData.OperationalData.StallCurrent;
            var motorInertia = motorProductData.BasicData.MotorInertia;
            var inertiaClass = motorProductData.BasicData.InertiaClass;
            var shaftHeight = motorProductData.BasicData.ShaftHeight;
            var bgCode = motorProductData.BasicData.ShaftHeightString;
            var resultingVoltage = motorProductData.OperationalData.ReferenceVoltage;
            var windingVoltage = motorProductData.OperationalData.WindingVoltage;
            var technologyInformation = motorProductData.BasicData.MotorTechnology;
            var eType = motorProductData.BasicData.Type;
            var numberOfPoles = motorProductData.BasicData.NumberOfPoles;
            var euEffClass = motorProductData.OperationalData.EfficiencyClassEu;
            var usEffClass = motorProductData.OperationalData.EfficiencyClassUs;
            var chineseEffClass = motorProductData.OperationalData.EfficiencyClassChina;
            // Dimensioning and braking checks start as Irrelevant, with an empty mechanical
            // results object and null for the remaining braking values.
            var dimensioningStat = new MotorDimensioningStatus(ValidationResult.Irrelevant);
            var mechDimensioningReults = new RotaryMotorDimensioningResults();
            var electricalBrakingChecks = new ElectricalBrakingChecksResult(ValidationResult.Irrelevant, ValidationResult.Irrelevant, null, null, ValidationResult.Irrelevant, ValidationResult.Irrelevant, ValidationResult.Irrelevant, null, null);
            // Null when no voltage data set matched the chosen product's series.
            var freqConverterSeriesinfo = voltageData?.AssumedOrSelectedFreqConvSeriesInfo;
            // Cooling is always reported as required for motors built here.
            var motorCoolingRequired = true;
            return new MotorBaseTypeData(motorProductDataId,
                motorSeriesName,
                motorType,
                deviceVersion,
                orderNumber,
                orderNumberWith,
                motorOrderIdent,
                coolingMethod,
                ratedPower,
                ratedPowerCatalog,
                frequency,
                ratedTorque,
                maxTorque,
                stallTorque,
                ratedSpeed,
                maxSpeed,
                maxSpeedGear,
                gearEfficiency,
                gearRatio,
                stallCurrent,
                motorInertia,
                inertiaClass,
                shaftHeight,
                bgCode,
                resultingVoltage,
                windingVoltage,
                technologyInformation,
                eType,
                numberOfPoles,
                euEffClass,
                usEffClass,
                chineseEffClass,
                dimensioningStat,
                mechDimensioningReults,
                electricalBrakingChecks,
                freqConverterSeriesinfo,
                manufacturerInfo,
                motorCoolingRequired);
        }
    }


    /// <summary>
    /// Service front end for the job; it passes TaskPriority.High and MaxRequestTableSize to
    /// ServiceBaseEx along with the job and infrastructure.
    /// </summary>
    public class SS_FindMotorByOrderNumber : ServiceBaseEx<FindMotorByOrderNumberInput, FindMotorByOrderNumberResult>
    {
        /// <summary>
        /// Given to the base constructor as its request table size.
        /// </summary>
        private const int MaxRequestTableSize = 50;

        public SS_FindMotorByOrderNumber(IServiceJobEx<FindMotorByOrderNumberInput, FindMotorByOrderNumberResult> serviceJob, IServiceInfrastructure serviceInfrastructure)
                : base(serviceJob, serviceInfrastructure, TaskPriority.High, MaxRequestTableSize )
        {
        }
    }
}
