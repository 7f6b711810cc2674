/*
 * Builds a ConfigInput for a motor article by looking up the motor's product data and collecting
 * configuration context values. ReadFromDatabase first picks voltage information for the motor
 * base type, using the converter series to be selected when one is given. It then loads the motor
 * record, and can retry once with voltage taken from the supply voltage. The Append and Update
 * methods then fill one shared ContextDictionary, where a later write to a key replaces an earlier
 * one. AppendContextWithDatabaseValues and BuildConfigInput read MotorProductData without a null
 * check, so ReadFromDatabase must have found a motor before they run.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.UpdateArticle;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainModel.VoltageData;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.DomainServices.Interfaces.Database;
using Shared.Motor.DomainServices.MotorVoltage;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.ConfigurationEngineInterface.Implementation;
using Siemens.Sizer.Significance;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Tools;

namespace Shared.Motor.DomainServices.UpdateArticles.ConfigInputBuilder.Motor
{
    /// <summary>
    /// Holds the injected collaborators and settings, plus four mutable members
    /// (MotorProductDataId, MotorProductData, SelectedConverterSeriesId, ContextDictionary) that
    /// the setter, ReadFromDatabase and the context methods fill in as the build goes on.
    /// </summary>
    public class ConfigInputMotorBuilderBehaviour : EqualityComparerBase<ConfigInputMotorBuilderBehaviour>, IConfigInputBuilderBehaviour, ICloneable<IConfigInputBuilderBehaviour>
    {
        private IDBAdapterForMotors DbAdapterForMotors { get; }
        private IEnumerable<IConfigInputFromController> ConfigInputFromController { get; }
        private IMotorVoltageDeterminator MotorVoltageDeterminator { get; }
        private IConverterDataProvider ConverterDataProvider { get; }
        /// <summary>
        /// When set, voltage information is determined for this converter series. When null, the
        /// determinator overload that takes no series id is used.
        /// </summary>
        public int? ConverterSeriesIdToBeSelected { get; }
        /// <summary>
        /// When true and the loaded motor has no operational data, ReadFromDatabase repeats the
        /// lookup once, using voltage information derived from the motor series' supply voltage.
        /// </summary>
        public bool IgnoreSelectedFcIfMotorNotAvailableFor { get; }

        private IDictionary<string, object> PortfolioSettings { get; }
        private IDictionary<string, object> DimSpecs { get; }
        private IOrderNumbers OrderNumbers { get; }
        /// <summary>
        /// Set by the constructor and replaceable later through SetProductDataId. It supplies the
        /// base type and connection for every database lookup.
        /// </summary>
        private MotorProductDataId MotorProductDataId { get; set; }
        private MotorDimensioningSpecifications DimensioningSpecifications { get; }
        private MotorPortfolioSelectionSettings MotorPortfolioSelectionSettings { get; }
        private StandardSupplySystem StandardSupplySystem { get; }
        private CultureInfo Culture { get; }
        private IMotorConfigContextMapper MotorConfigContextMapper { get; }
        /// <summary>
        /// Null until ReadFromDatabase runs, and still null afterwards if the lookup finds no
        /// motor.
        /// </summary>
        private MotorProductData MotorProductData { get; set; }
        /// <summary>
        /// Read from the converter data provider at the end of ReadFromDatabase and copied into the
        /// context by AppendContextWithDatabaseValues.
        /// </summary>
        private int? SelectedConverterSeriesId { get; set; }
        /// <summary>
        /// Shared by all context methods and handed to ConfigContext in BuildConfigInput. Keys are
        /// written by indexer or after a ContainsKey check, so duplicates replace earlier values
        /// instead of throwing.
        /// </summary>
        protected Dictionary<string, object> ContextDictionary { get; set; }
        public ConfigInputMotorBuilderBehaviour(
            IDBAdapterForMotors dbAdapterForMotors,
            IMotorVoltageDeterminator motorVoltageDeterminator,
            IConverterDataProvider converterDataProvider,
            int? converterSeriesIdToBeSelected,
            bool ignoreSelectedFcIfMotorNotAvailableFor,
            IDictionary<string, object> portfolioSettings,
            IDictionary<string, object> dimSpecs,
            IOrderNumbers orderNumbers,
            MotorProductDataId motorProductDataId,
            MotorDimensioningSpecifications dimensioningSpecifications,
            MotorPortfolioSelectionSettings motorPortfolioSelectionSettings,
            StandardSupplySystem standardSupplySystem,
            IMotorConfigContextMapper mapper,
            IEnumerable<IConfigInputFromController> configInputFromController,
            CultureInfo culture
        )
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
            MotorPortfolioSelectionSettings = motorPortfolioSelectionSettings;
            StandardSupplySystem = standardSupplySystem;
            MotorConfigContextMapper = mapper;
            ConfigInputFromController = configInputFromController;
            Culture = culture;

            // Each instance, clones included, starts with an empty context, because Clone goes
            // through this constructor.
            ContextDictionary = new Dictionary<string, object>();
        }
        public void SetProductDataId(IProductDataID productDataId)
        {
            // The as-cast turns both null and any other IProductDataID implementation into null,
            // so both cases throw and the current id stays unchanged.
            var motorProductDataId = productDataId as MotorProductDataId;
            if (motorProductDataId is null)
            {
                throw new ArgumentException(nameof(productDataId));
            }

            MotorProductDataId = motorProductDataId;
        }

        public bool CheckInputParameters()
        {
            // A missing adapter is an error and throws, while a missing product id is a normal
            // "cannot build" result and returns false.
            if (DbAdapterForMotors is null)
            {
                throw new ArgumentNullException(nameof(DbAdapterForMotors));
            }

            if (MotorProductDataId is null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Explicit interface implementation, so it can only be called through an
        /// IConfigInputBuilderBehaviour reference.
        /// </summary>
        void IConfigInputBuilderBehaviour.ReadFromDatabase()
        {
            IMotorOrDriveSystemVoltageInformation relevantMotorVoltageInformation;
            // The two determinator overloads differ only in whether a specific converter series id
            // is passed.
            if (ConverterSeriesIdToBeSelected is not null)
            {
                relevantMotorVoltageInformation = MotorVoltageDeterminator.GetRelevantMotorVoltageInformation(MotorProductDataId.MotorBaseTypeId, ConverterSeriesIdToBeSelected.Value, ConverterDataProvider, CancellationToken.None);
            }
            else
            {
                relevantMotorVoltageInformation = MotorVoltageDeterminator.GetRelevantMotorVoltageInformation(MotorProductDataId.MotorBaseTypeId, ConverterDataProvider, CancellationToken.None);
            }
            // The motor solution type decides which lookup runs. If it identifies motors by
            // connection, the query also filters by MotorConnection and StandardSupplySystem;
            // otherwise both are left out.
            if (MotorPortfolioSelectionSettings.MotorSolution.MapToType().IdentifyByConnection())
            {
                MotorProductData = DbAdapterForMotors.GetMotorByConditions(
                MotorProductDataId.MotorBaseTypeId,
                MotorProductDataId.MotorConnection,
                relevantMotorVoltageInformation,
                DimensioningSpecifications,
                MotorPortfolioSelectionSettings.MotorSolution,
                StandardSupplySystem,
                CancellationToken.None);

                // Comparing to false on a nullable bool means a null MotorProductData gives null,
                // not false, so no retry happens when nothing was found. A retry happens only for
                // a found motor without operational data when the flag is set. If BasicData is
                // null, series id 0 is passed.
                if (MotorProductData?.IsOperationalDataAvailable == false && IgnoreSelectedFcIfMotorNotAvailableFor == true)
                {
                    relevantMotorVoltageInformation = MotorVoltageDeterminator.GetMotorVoltageInformationFromSupplyVoltage(MotorProductData?.BasicData?.SeriesId ?? 0, ConverterDataProvider);
                    MotorProductData = DbAdapterForMotors.GetMotorByConditions(
                    MotorProductDataId.MotorBaseTypeId,
                        MotorProductDataId.MotorConnection,
                        relevantMotorVoltageInformation,
                        DimensioningSpecifications,
                        MotorPortfolioSelectionSettings.MotorSolution,
                        StandardSupplySystem,
                        CancellationToken.None);
                }
            }
            else
            {
                // Same lookup as above but without connection and supply system filters.
                MotorProductData = DbAdapterForMotors.GetMotorByConditions(
                MotorProductDataId.MotorBaseTypeId,
                relevantMotorVoltageInformation,
                DimensioningSpecifications,
                MotorPortfolioSelectionSettings.MotorSolution,
                CancellationToken.None);

                // Same retry rule as the connection branch: only a found motor that lacks
                // operational data is looked up again, and only once. The second result replaces
                // the first even if it is null.
                if (MotorProductData?.IsOperationalDataAvailable == false && IgnoreSelectedFcIfMotorNotAvailableFor == true)
                {
                    relevantMotorVoltageInformation = MotorVoltageDeterminator.GetMotorVoltageInformationFromSupplyVoltage(MotorProductData?.BasicData?.SeriesId ?? 0, ConverterDataProvider);
                    MotorProductData = DbAdapterForMotors.GetMotorByConditions(
                        MotorProductDataId.MotorBaseTypeId,
                        relevantMotorVoltageInformation,
                        DimensioningSpecifications,
                        MotorPortfolioSelectionSettings.MotorSolution,
                        CancellationToken.None);
                }
            }

            // Runs after either branch, so the selected series id is stored whether or not a motor
            // was found.
            SelectedConverterSeriesId = ConverterDataProvider.GetSelectedConverterSeriesId();
        }

        public bool IsProductAvailable()
        {
            // Counts as available only when a motor was found and it has operational data. A motor
            // that is still lacking operational data after the optional retry counts as
            // unavailable.
            return MotorProductData is not null && MotorProductData.IsOperationalDataAvailable;
        }

        public void AppendContextWithGraphValues()
        {
            // PortfolioSettings are copied first and DimSpecs second, so a key present in both
            // ends up with the DimSpecs value. A null source dictionary is skipped.
            PortfolioSettings?.ToList().ForEach(x =>
            {
                if (ContextDictionary.ContainsKey(x.Key))
                {
                    ContextDictionary[x.Key] = x.Value;
                }
                else
                {
                    ContextDictionary.Add(x.Key, x.Value);
                }
            });
            DimSpecs?.ToList().ForEach(x =>
            {
                if (ContextDictionary.ContainsKey(x.Key))
                {
                    ContextDictionary[x.Key] = x.Value;
                }
                else
                {
                    ContextDictionary.Add(x.Key, x.Value);
                }
            });
        }

        public virtual void UpdateContextWithControllerValues()
        {
            // Each controller input gets the same dictionary in enumeration order and may
            // overwrite what the settings or earlier inputs wrote. Virtual so subclasses can
            // change this step.
            ConfigInputFromController?.ForEach(input => input.UpdateContextWithUserInput(ContextDictionary));
        }

        /// <summary>
        /// Dereferences MotorProductData, BasicData and OperationalData directly, so it needs a
        /// successful ReadFromDatabase. Indexer writes replace any settings or controller values
        /// stored under these keys.
        /// </summary>
        public void AppendContextWithDatabaseValues()
        {
            ContextDictionary[ConfigContextList.SeriesID] = MotorProductData.BasicData.SeriesId;
            ContextDictionary[ConfigContextList.MotorFrequency] = (int)MotorProductData.OperationalData.Frequency.Value;
            ContextDictionary[ConfigContextList.CoolingMethodMotor] = MotorConfigContextMapper.CoolingMethod(MotorProductData.BasicData.CoolingMethod);
            ContextDictionary[ConfigContextList.MotorConnection] = MotorConfigContextMapper.Connection(MotorProductData.OperationalData.Connection);
            ContextDictionary[ConfigContextList.MotorPoleCount] = MotorProductData.BasicData.NumberOfPoles;
            ContextDictionary[ConfigContextList.TemperatureClassUtilization] = MotorConfigContextMapper.TemperatureClass(MotorProductData.OperationalData.TemperatureClass);

            // A missing winding voltage stays null in the context instead of becoming 0.
            long? windingVoltage = MotorProductData.OperationalData?.WindingVoltage is null ? null : (long?)MotorProductData.OperationalData?.WindingVoltage;
            ContextDictionary[ConfigContextList.WindingVoltage] = windingVoltage;
            // Null if ReadFromDatabase has not run yet.
            ContextDictionary[ConfigContextList.SelectedConverterSeriesId] = SelectedConverterSeriesId;
        }

        public ConfigInput BuildConfigInput()
        {
            string orderNumber;
            // The merged order number with short options is preferred. Otherwise the order number
            // is rebuilt from the base type order number and its split short options.
            if (MotorProductData.OrderNumberAndShortOptionsMerged is not null)
            {
                orderNumber = OrderNumberOperations.GetCompleteOrderNumberWithExtensionTexts(MotorProductData.OrderNumberAndShortOptionsMerged);
            }
            else
            {
                orderNumber = new OrderNumberOperations(MotorProductData.DataId.GetBaseTypeOrderNumber(), OrderNumberOperations.SplitShortOptions(MotorProductData.DataId.GetBaseTypeShortOptions())).GetOrderNumberWithShortOptionsAsString();
            }

            // The resolved motor order number becomes the third OrderNumbers argument. Primary and
            // secondary order numbers come from the injected OrderNumbers, defaulting to an empty
            // string and an empty list when that is null.
            return new ConfigInput(
                new OrderNumbers(OrderNumbers?.PrimaryOrderNumber ?? string.Empty, OrderNumbers?.SecondaryOrderNumbers ?? new List<IOrderNumberWithQuantity>(), orderNumber),
                new ConfigContext(ContextDictionary),
                Culture
                );
        }

        /// <summary>
        /// Returns null when no OrderNumbers were injected, unlike BuildConfigInput, which
        /// substitutes an empty string.
        /// </summary>
        public string GetPrimaryOrderNumber()
        {
            return OrderNumbers?.PrimaryOrderNumber;
        }

        /// <summary>
        /// Settings, dictionaries, ids, the converter data provider and the controller inputs are
        /// cloned. The adapter, determinator, mapper and StandardSupplySystem are passed as they
        /// are. MotorProductData, SelectedConverterSeriesId and the context are not carried over,
        /// so a clone must run ReadFromDatabase and the context steps again.
        /// </summary>
        public IConfigInputBuilderBehaviour Clone()
        {
            return new ConfigInputMotorBuilderBehaviour
            (
                DbAdapterForMotors,
                MotorVoltageDeterminator,
                ConverterDataProvider?.Clone(),
                ConverterSeriesIdToBeSelected,
                IgnoreSelectedFcIfMotorNotAvailableFor,
                PortfolioSettings?.CloneDictionary(s => s, o => o),
                DimSpecs?.CloneDictionary(s => s, o => o),
                OrderNumbers?.Clone(),
                MotorProductDataId?.Clone() as MotorProductDataId,
                DimensioningSpecifications?.Clone(),
                MotorPortfolioSelectionSettings?.Clone(),
                StandardSupplySystem,
                MotorConfigContextMapper,
                ConfigInputFromController?.ToList()?.CloneList(),
                Culture?.Clone() as CultureInfo
            );
        }


        /// <summary>
        /// Compares only constructor inputs and the current MotorProductDataId. MotorProductData,
        /// SelectedConverterSeriesId and ContextDictionary are ignored, so instances at different
        /// build stages can be equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (!(obj is ConfigInputMotorBuilderBehaviour))
            {
                return false;
            }

            var other = obj as ConfigInputMotorBuilderBehaviour;

            // 1. Sequence comparison
            if (!ConfigInputFromController.SequenceEqualSafe(other.ConfigInputFromController))
            {
                return false;
            }

            // 2. Default Equality comparison
            if (!EqualityComparer<IDBAdapterForMotors>.Default.Equals(DbAdapterForMotors, other.DbAdapterForMotors))
            {
                return false;
            }

            if (!EqualityComparer<IMotorVoltageDeterminator>.Default.Equals(MotorVoltageDeterminator, other.MotorVoltageDeterminator))
            {
                return false;
            }

            if (!EqualityComparer<IConverterDataProvider>.Default.Equals(ConverterDataProvider, other.ConverterDataProvider))
            {
                return false;
            }

            if (ConverterSeriesIdToBeSelected != other.ConverterSeriesIdToBeSelected)
            {
                return false;
            }

            if (IgnoreSelectedFcIfMotorNotAvailableFor != other.IgnoreSelectedFcIfMotorNotAvailableFor)
            {
                return false;
            }

            if (!PortfolioSettings.DictionariesEqual(other.PortfolioSettings))
            {
                return false;
            }

            if (!DimSpecs.DictionariesEqual(other.DimSpecs))
            {
                return false;
            }

            // Two null OrderNumbers are equal and one null side is unequal. Only when both are set
            // is OrderNumbers.Equals used.
            if (OrderNumbers is null || other.OrderNumbers is null)
            {
                if (OrderNumbers != null || other.OrderNumbers != null)
                {
                    return false;
                }
            }
            else if (!OrderNumbers.Equals(other.OrderNumbers))
            {
                return false;
            }
            if (!EqualityComparer<MotorProductDataId>.Default.Equals(MotorProductDataId, other.MotorProductDataId))
            {
                return false;
            }

            if (!EqualityComparer<MotorDimensioningSpecifications>.Default.Equals(DimensioningSpecifications, other.DimensioningSpecifications))
            {
                return false;
            }

            if (!EqualityComparer<MotorPortfolioSelectionSettings>.Default.Equals(MotorPortfolioSelectionSettings, other.MotorPortfolioSelectionSettings))
            {
                return false;
            }

            if (StandardSupplySystem != other.StandardSupplySystem)
            {
                return false;
            }

            if (!EqualityComparer<IMotorConfigContextMapper>.Default.Equals(MotorConfigContextMapper, other.MotorConfigContextMapper))
            {
                return false;
            }


            if (!EqualityComparer<CultureInfo>.Default.Equals(Culture, other.Culture))
            {
                return false;
            }

            return true;
        }

        public override int GetHashCode()
        {
            var hash = 17;
            // Component hashes are summed onto the seed 17. In C#'s default unchecked context the
            // int additions wrap on overflow instead of throwing.
            hash += DbAdapterForMotors?.GetHashCode() ?? 0;
            hash += MotorVoltageDeterminator?.GetHashCode() ?? 0;
            hash += ConverterDataProvider?.GetHashCode() ?? 0;
            hash += ConverterSeriesIdToBeSelected?.GetHashCode() ?? 0;
            hash += IgnoreSelectedFcIfMotorNotAvailableFor.GetHashCode();

            // Collections are folded seeded by the running hash. Dictionary entries are combined by
            // XOR, so their enumeration order does not affect the result, as in Equals; the
            // controller inputs are combined in order.
            hash += this.PortfolioSettings?.Aggregate(hash, (prev, cur) => prev ^ HashCode.Combine(cur.Key, cur.Value)) ?? 0;
            hash += this.DimSpecs?.Aggregate(hash, (prev, cur) => prev ^ HashCode.Combine(cur.Key, cur.Value)) ?? 0;
            hash += this.OrderNumbers?.GetHashCode() ?? 0;
            hash += this.MotorProductDataId?.GetHashCode() ?? 0;
            hash += this.DimensioningSpecifications?.GetHashCode() ?? 0;
            hash += this.MotorPortfolioSelectionSettings?.GetHashCode() ?? 0;
            hash += this.StandardSupplySystem.GetHashCode();
            hash += this.MotorConfigContextMapper?.GetHashCode() ?? 0;
            // The fold is seeded with the running hash, so a null list adds 0 but an empty list
            // adds the running hash itself; the same holds for the dictionary folds above.
            hash += this.ConfigInputFromController?.Aggregate(hash, (prev, cur) => HashCode.Combine(prev, cur)) ?? 0;
            hash += this.Culture?.GetHashCode() ?? 0;
            return hash;
        }
    }
}
