/*
 * Builds the input for a product configurator for one geared motor: an order number that merges
 * motor and gearbox, plus a context dictionary of settings and motor data. A caller sets the
 * product id and checks the inputs, then ReadFromDatabase loads the motor, the gearbox and the
 * selected converter series into private state, and IsProductAvailable reports whether that motor
 * has operational data. The Append and Update methods fill the shared ContextDictionary from
 * portfolio settings, dimensioning specs, controller inputs and the loaded motor, and
 * BuildConfigInput wraps that dictionary with the order numbers. The database-value and build
 * steps dereference the loaded motor, so ReadFromDatabase must have found one first. Clone, Equals
 * and GetHashCode use only the constructor inputs and the current product id.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.ConfigurationEngineInterface.Implementation;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.UpdateArticle;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.DomainServices.Interfaces.Database;
using Shared.Motor.DomainServices.MotorVoltage;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Tools;

namespace Shared.Motor.DomainServices.UpdateArticles.ConfigInputBuilder.Motor
{
    /// <summary>
    /// Holds the inputs for one configuration run and the motor data read for it; one instance's
    /// context accumulates across the Append and Update calls.
    /// </summary>
    public class ConfigInputGearedMotorBuilderBehaviour : EqualityComparerBase<ConfigInputGearedMotorBuilderBehaviour>, IConfigInputBuilderBehaviour
    {
        #region Properties

        private IDBAdapterForMotors DbAdapterForMotors { get; }
        private IEnumerable<IConfigInputFromController> ConfigInputFromController { get; }
        private IMotorVoltageDeterminator MotorVoltageDeterminator { get; }
        public IConverterDataProvider ConverterDataProvider { get; }
        /// <summary>
        /// When null, the voltage lookup uses only the converter data provider; otherwise it is
        /// given this series id as well.
        /// </summary>
        public int? ConverterSeriesIdToBeSelected { get; }
        /// <summary>
        /// Allows a second motor lookup, by supply voltage, when the first match has no operational
        /// data.
        /// </summary>
        public bool IgnoreSelectedFcIfMotorNotAvailableFor { get; }
        private IDictionary<string, object> PortfolioSettings { get; }
        private IDictionary<string, object> DimSpecs { get; }
        private IOrderNumbers OrderNumbers { get; }
        /// <summary>
        /// Settable so SetProductDataId can replace the id given to the constructor.
        /// </summary>
        private MotorProductDataId MotorProductDataId { get; set; }
        private MotorDimensioningSpecifications DimensioningSpecifications { get; }
        private MotorSolution MotorSolution { get; }
        private IMotorConfigContextMapper MotorConfigContextMapper { get; }
        private CultureInfo Culture { get; }
        
        /// <summary>
        /// This field and the next two stay unset until ReadFromDatabase runs.
        /// </summary>
        private MotorProductData MotorProductData { get; set; }
        private GearBoxGeneralData GearBoxGeneralData { get; set; }
        private int? SelectedConverterSeriesId { get; set; }
        /// <summary>
        /// Starts empty for each instance, including clones. Later writes to an existing key
        /// replace its value, and nothing is ever removed.
        /// </summary>
        protected Dictionary<string, object> ContextDictionary { get; set; }

        #endregion Properties

        public ConfigInputGearedMotorBuilderBehaviour(IDBAdapterForMotors dbAdapterForMotors, 
            IMotorVoltageDeterminator motorVoltageDeterminator, 
            IConverterDataProvider converterDataProvider,
            int? converterSeriesIdToBeSelected,
            bool ignoreSelectedFcIfMotorNotAvailableFor,  
            IDictionary<string, object> portfolioSettings, 
            IDictionary<string, object> dimSpecs, 
            IOrderNumbers orderNumbers, 
            MotorProductDataId motorProductDataId, 
            MotorDimensioningSpecifications dimensioningSpecifications, 
            MotorSolution motorSolution,
            IMotorConfigContextMapper mapper,
            IEnumerable<IConfigInputFromController> configInputFromController,
            CultureInfo culture)
        {
            DbAdapterForMotors = dbAdapterForMotors;
            MotorVoltageDeterminator = motorVoltageDeterminator;
            ConverterDataProvider = converterDataProvider;
            ConverterSeriesIdToBeSelected = converterSeriesIdToBeSelected;
            IgnoreSelectedFcIfMotorNotAvailableFor = ignoreSelectedFcIfMotorNotAvailableFor;
            PortfolioSettings = portfolioSettings; 
            DimSpecs = dimSpecs;
            OrderNumbers = orderNumbers; 
            MotorProductDataId = motorProductDataId; 
            DimensioningSpecifications = dimensioningSpecifications; 
            MotorSolution = motorSolution; 
            MotorConfigContextMapper = mapper;
            ConfigInputFromController = configInputFromController;
            Culture = culture;
            ContextDictionary = new Dictionary<string, object>();
        }

        public void SetProductDataId(IProductDataID productDataId)
        {
            // The as-cast yields null both for a null argument and for any other IProductDataID
            // type, so both cases throw.
            if ((productDataId as MotorProductDataId) == null)
            {
                throw new ArgumentException(nameof(productDataId));
            }
            MotorProductDataId = (MotorProductDataId) productDataId;
        }

        public bool CheckInputParameters()
        {
            // A missing adapter throws, but a missing product id only returns false, so callers
            // can skip that item instead of failing.
            if (DbAdapterForMotors == null) 
            {
                throw new ArgumentNullException(nameof(DbAdapterForMotors));
            }
            if (MotorProductDataId == null)
            {
                return false;
            }
            return true;
        }

        /// <inheritdoc />
        void IConfigInputBuilderBehaviour.ReadFromDatabase()
        {
            // Both overloads resolve voltage information for the motor base type. The second also
            // restricts the result to the requested converter series.
            var motorVoltageInformation =
                ConverterSeriesIdToBeSelected is null
                    ? MotorVoltageDeterminator.GetRelevantMotorVoltageInformation(MotorProductDataId.MotorBaseTypeId, ConverterDataProvider, CancellationToken.None)
                    : MotorVoltageDeterminator.GetRelevantMotorVoltageInformation(MotorProductDataId.MotorBaseTypeId, ConverterSeriesIdToBeSelected.Value, ConverterDataProvider, CancellationToken.None);
            MotorProductData = DbAdapterForMotors.GetMotorByConditions(MotorProductDataId.MotorBaseTypeId, motorVoltageInformation, DimensioningSpecifications, MotorSolution, CancellationToken.None);
            // A null motor gives null == false, which is false, so the retry runs only when a
            // motor was found without operational data and the flag is set.
            if (MotorProductData?.IsOperationalDataAvailable == false && IgnoreSelectedFcIfMotorNotAvailableFor)
            {
                // Falls back to series id 0 when the first match has no basic data.
                motorVoltageInformation = MotorVoltageDeterminator.GetMotorVoltageInformationFromSupplyVoltage(MotorProductData?.BasicData?.SeriesId ?? 0, ConverterDataProvider);
                MotorProductData = DbAdapterForMotors.GetMotorByConditions(MotorProductDataId.MotorBaseTypeId, motorVoltageInformation, DimensioningSpecifications, MotorSolution, CancellationToken.None);
            }
            // Passes a null lubricant type when there are no dimensioning specifications.
            GearBoxGeneralData = DbAdapterForMotors.GetGearBoxGeneralData(MotorProductDataId.GearboxFullOrderNo, DimensioningSpecifications?.GearLubricantType);
            SelectedConverterSeriesId = ConverterDataProvider.GetSelectedConverterSeriesId();
        }

        public bool IsProductAvailable()
        {
            // AppendContextWithDatabaseValues reads OperationalData, so callers should check this
            // first.
            return MotorProductData != null && MotorProductData.IsOperationalDataAvailable;
        }

        /// <inheritdoc />
        public void AppendContextWithGraphValues()
        {
            // The ContainsKey and Add pair behaves like an indexer assignment. Portfolio settings
            // go in first and dimensioning specs second, so a key found in both ends up with the
            // dimensioning-spec value. A null source is skipped.
            PortfolioSettings?.ToList().ForEach(x =>
            {
                if(ContextDictionary.ContainsKey(x.Key))
                    ContextDictionary[x.Key] = x.Value;
                else
                    ContextDictionary.Add(x.Key, x.Value);
            });
            DimSpecs?.ToList().ForEach(x =>
            {
                if (ContextDictionary.ContainsKey(x.Key))
                    ContextDictionary[x.Key] = x.Value;
                else
                    ContextDictionary.Add(x.Key, x.Value);
            });
        }

        /// <inheritdoc />
        public virtual void UpdateContextWithControllerValues()
        {
            // Each controller input receives the same dictionary, in sequence order, so a later
            // input can overwrite a key set by an earlier one.
            ConfigInputFromController?.ForEach(input => input.UpdateContextWithUserInput(ContextDictionary));
        }

        /// <inheritdoc />
        public void AppendContextWithDatabaseValues()
        {
            // Indexer assignment overwrites any value that an earlier step wrote under these keys.
            ContextDictionary[ConfigContextList.SeriesID] = MotorProductData.BasicData.SeriesId;
            // The cast to int drops any fraction, so 50.0 becomes 50.
            ContextDictionary[ConfigContextList.MotorFrequency] = (int)MotorProductData.OperationalData.Frequency.Value;
            ContextDictionary[ConfigContextList.CoolingMethodMotor] = MotorConfigContextMapper.CoolingMethod(MotorProductData.BasicData.CoolingMethod);
            ContextDictionary[ConfigContextList.MotorConnection] = MotorConfigContextMapper.Connection(MotorProductData.OperationalData.Connection);
            ContextDictionary[ConfigContextList.MotorPoleCount] = MotorProductData.BasicData.NumberOfPoles;
            ContextDictionary[ConfigContextList.TemperatureClassUtilization] = MotorConfigContextMapper.TemperatureClass(MotorProductData.OperationalData.TemperatureClass);
            // A missing winding voltage stays null. A present one goes through double to long,
            // which truncates toward zero, so 399.7 becomes 399.
            long? windingVoltage = MotorProductData.OperationalData?.WindingVoltage is { } windingVoltageValue ? (long)(double)windingVoltageValue : null;
            // Two statements share this line. The second stores the converter series read in
            // ReadFromDatabase, which may be null.
            ContextDictionary[ConfigContextList.WindingVoltage] = windingVoltage; ContextDictionary[ConfigContextList.SelectedConverterSeriesId] = SelectedConverterSeriesId;
        }

        /// <inheritdoc />
        public ConfigInput BuildConfigInput()
        {
            // Takes the id from the motor loaded from the database, not from MotorProductDataId.
            // Whether a gearbox is merged still depends on the gearbox order number held in
            // MotorProductDataId.
            var moddedOrderNumber = MergePossibleGearbox(GearBoxGeneralData, MotorProductData.DataId);

            // With no order numbers, this uses an empty primary number and an empty secondary
            // list. The merged motor number is always passed as the third argument.
            var configuratorOrderNumbers = new OrderNumbers(OrderNumbers?.PrimaryOrderNumber ?? string.Empty,
                OrderNumbers?.SecondaryOrderNumbers ?? new List<IOrderNumberWithQuantity>(), moddedOrderNumber);

            var configContext = new ConfigContext(ContextDictionary);
            return new ConfigInput(configuratorOrderNumbers, configContext,Culture);
        }

        /// <inheritdoc />
        public string GetPrimaryOrderNumber()
        {
            return OrderNumbers?.PrimaryOrderNumber;
        }

        private string MergePossibleGearbox(GearBoxGeneralData gearBoxProductData,MotorProductDataId newBaseTypeId)
        {
            // Defaults to the bare base-type order number, with no short options. This value is
            // returned unless a gearbox merge succeeds.
            var moddedMlfb = newBaseTypeId.GetBaseTypeOrderNumber();

            // Both a gearbox order number on the current id and gearbox data from the database are
            // required. Otherwise the default is kept.
            if (!string.IsNullOrEmpty(MotorProductDataId.GearboxFullOrderNo) && gearBoxProductData != null)
            {
                var baseTypeOrderNo = new OrderNumberOperations(newBaseTypeId.GetBaseTypeOrderNumber(),
                    new List<string> {newBaseTypeId.GetBaseTypeShortOptions()});

                var orderNumberOperations = new OrderNumberOperations(gearBoxProductData.OrderNumber,
                    new List<string> {gearBoxProductData.ShortOptions});
                // Merge mutates baseTypeOrderNo. Its result is read only when Merge reports
                // success.
                if (baseTypeOrderNo.Merge(orderNumberOperations))
                {
                    moddedMlfb = baseTypeOrderNo.GetOrderNumberWithShortOptionsAsString();
                }
            }

            return moddedMlfb;
        }

        /// <inheritdoc />
        public IConfigInputBuilderBehaviour Clone()
        {
            // Creates a fresh instance with an empty context and no loaded motor, gearbox or
            // converter series, so ReadFromDatabase must run again. The database adapter, voltage
            // determinator, motor solution and mapper are passed on as is. The other inputs go
            // through their own Clone methods.
            return new ConfigInputGearedMotorBuilderBehaviour(DbAdapterForMotors,
                MotorVoltageDeterminator,
                ConverterDataProvider?.Clone(), 
                ConverterSeriesIdToBeSelected,
                IgnoreSelectedFcIfMotorNotAvailableFor,
                PortfolioSettings?.CloneDictionary(s=>s, o=>o),
                DimSpecs?.CloneDictionary(s=>s, o=>o),
                OrderNumbers?.Clone(),
                MotorProductDataId?.Clone() as MotorProductDataId,
                DimensioningSpecifications?.Clone(),
                MotorSolution,
                MotorConfigContextMapper,
                ConfigInputFromController?.ToList().CloneList(),
                Culture?.Clone() as CultureInfo);
        }

        /// <summary>
        /// Compares the same fields that GetHashCode mixes in. Loaded data and ContextDictionary
        /// are not compared.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (!(obj is ConfigInputGearedMotorBuilderBehaviour otherConfigInputGearedMotorBuilderBehaviour))
            {
                return false;
            }

            // Compared first, by element order.
            if (!ConfigInputFromController.SequenceEqualSafe(otherConfigInputGearedMotorBuilderBehaviour.ConfigInputFromController))
            {
                return false;
            }

            if (!EqualityComparer<IDBAdapterForMotors>.Default.Equals(DbAdapterForMotors, otherConfigInputGearedMotorBuilderBehaviour.DbAdapterForMotors))
            {
                return false;
            }

            if (!EqualityComparer<IMotorVoltageDeterminator>.Default.Equals(MotorVoltageDeterminator, otherConfigInputGearedMotorBuilderBehaviour.MotorVoltageDeterminator))
            {
                return false;
            }

            if (!EqualityComparer<IConverterDataProvider>.Default.Equals(ConverterDataProvider, otherConfigInputGearedMotorBuilderBehaviour.ConverterDataProvider))
            {
                return false;
            }

            if (!IgnoreSelectedFcIfMotorNotAvailableFor.Equals(otherConfigInputGearedMotorBuilderBehaviour.IgnoreSelectedFcIfMotorNotAvailableFor))
            {
                return false;
            }

            // Nullable comparison: two nulls are equal, and null never equals a value.
            if(ConverterSeriesIdToBeSelected != otherConfigInputGearedMotorBuilderBehaviour.ConverterSeriesIdToBeSelected)
            {
                return false;
            }

            if (!PortfolioSettings.DictionariesEqual(otherConfigInputGearedMotorBuilderBehaviour.PortfolioSettings))
            {
                return false;
            }

            if (!DimSpecs.DictionariesEqual(otherConfigInputGearedMotorBuilderBehaviour.DimSpecs))
            {
                return false;
            }

            if (!OrderNumbersEqual(otherConfigInputGearedMotorBuilderBehaviour.OrderNumbers))
            {
                return false;
            }

            if (!EqualityComparer<MotorProductDataId>.Default.Equals(MotorProductDataId, otherConfigInputGearedMotorBuilderBehaviour.MotorProductDataId))
            {
                return false;
            }

            if (!EqualityComparer<MotorDimensioningSpecifications>.Default.Equals(DimensioningSpecifications, otherConfigInputGearedMotorBuilderBehaviour.DimensioningSpecifications))
            {
                return false;
            }

            if (!MotorSolution.Equals(otherConfigInputGearedMotorBuilderBehaviour.MotorSolution))
            {
                return false;
            }

            if (!EqualityComparer<IMotorConfigContextMapper>.Default.Equals(MotorConfigContextMapper, otherConfigInputGearedMotorBuilderBehaviour.MotorConfigContextMapper))
            {
                return false;
            }

            if (!EqualityComparer<CultureInfo>.Default.Equals(Culture, otherConfigInputGearedMotorBuilderBehaviour.Culture))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Equal when both are null, or when both are set and Equals agrees. When only one is null,
        /// they are unequal.
        /// </summary>
        private bool OrderNumbersEqual(IOrderNumbers otherOrderNumbers)
        {
            if (OrderNumbers != null && otherOrderNumbers != null)
            {
                if (!OrderNumbers.Equals(otherOrderNumbers))
                {
                    return false;
                }
            }
            else if (!(OrderNumbers == null && otherOrderNumbers == null))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The field hashes are summed. Each dictionary and the controller list are folded, seeded
        /// with the running total. Dictionary entries are combined by XOR, so their order does not
        /// affect the result, as in Equals; the controller list's order does.
        /// </summary>
        public override int GetHashCode()
        {
            var hashCode = 17;
            // A null member adds 0. The additions wrap on overflow unless the project turns on
            // checked arithmetic.
            hashCode += DbAdapterForMotors?.GetHashCode() ?? 0;
            hashCode += MotorVoltageDeterminator?.GetHashCode() ?? 0;
            hashCode += ConverterDataProvider?.GetHashCode() ?? 0;
            hashCode += ConverterSeriesIdToBeSelected?.GetHashCode() ?? 0; 
            hashCode += IgnoreSelectedFcIfMotorNotAvailableFor.GetHashCode();
            // The seed is the running total reached so far, so this step adds that total again
            // along with the XOR of the entries.
            hashCode += PortfolioSettings?.Aggregate(hashCode, (prev, cur) => prev ^ HashCode.Combine(cur.Key, cur.Value)) ?? 0;
            hashCode += DimSpecs?.Aggregate(hashCode, (prev, cur) => prev ^ HashCode.Combine(cur.Key, cur.Value)) ?? 0;
            hashCode += OrderNumbers?.GetHashCode() ?? 0;
            hashCode += MotorProductDataId?.GetHashCode() ?? 0;
            hashCode += DimensioningSpecifications?.GetHashCode() ?? 0;
            hashCode += MotorSolution.GetHashCode();
            hashCode += MotorConfigContextMapper?.GetHashCode() ?? 0;
            // HashCode.Combine takes the previous value first, so swapping two controller inputs
            // changes the result.
            hashCode += ConfigInputFromController?.Aggregate(hashCode, (prev, cur) => HashCode.Combine(prev, cur)) ?? 0;
            hashCode += Culture?.GetHashCode() ?? 0;
            return hashCode;
        }
    }
}
