using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Tools;
namespace Shared.Motor.DomainServices.UpdateArticles.ConfigInputBuilder.Motor;

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.UpdateArticle;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.LinearMotor;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainModel.ProductDataLinear;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.DomainServices.Interfaces.Database;
using Shared.Motor.DomainServices.MotorCalculationLinear;
using Shared.Motor.DomainServices.MotorVoltage;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.ConfigurationEngineInterface.Implementation;

/// <summary>
/// Builder für ein <see cref="ConfigInput"/> für einen Linearmotor.
/// </summary>
    public class ConfigInputLinearMotorBuilderBehaviour
        : EqualityComparerBase<ConfigInputLinearMotorBuilderBehaviour>,
        IConfigInputBuilderBehaviour,
        ICloneable<IConfigInputBuilderBehaviour>
    {
        #region Dependencies

        /// <summary>
        /// Gets die Datenbankabstraktion für Umrichter, Motoren und Versorgungen.
        /// </summary>
        private IDBAdapterForLinearMotors DbAdapterForLinearMotors { get; }

        /// <summary>
        /// Gets <see cref="IMotorVoltageDeterminator"/>
        /// </summary>
        public IMotorVoltageDeterminator MotorVoltageDeterminator { get; }

        /// <summary>
        /// Gets bietet Umrichter-Daten.
        /// </summary>
        public IConverterDataProvider ConverterDataProvider { get; }

        /// <summary>
        /// Gets die Umrichter-ID zur Auswahl.
        /// </summary>
        public int? ConverterSeriesIdToBeSelected { get; }

        /// <summary>
        /// Gets the configuration inputs from the controller.
        /// </summary>
        private IEnumerable<IConfigInputFromController> ConfigInputFromController { get; }

        /// <summary>
        /// Gets im Portfolio eingestellte Werte.
        /// </summary>
        private IDictionary<string, object> PortfolioSettings { get; }

        /// <summary>
        /// Gets bekannte Bestellnummern.
        /// </summary>
        private IOrderNumbers OrderNumbers { get; }
        
        /// <summary>
        /// Gets or sets the linear motor product data identifier.
        /// </summary>
        private LinearMotorProductDataId LinearMotorProductDataId { get; set; }

        /// <summary>
        /// Gets the linear motor dimension specifications.
        /// </summary>
        private LinearMotorDimSpecs LinearMotorDimSpecs { get; }

        /// <summary>
        /// Gets the culture.
        /// </summary>
        private CultureInfo Culture { get; }

        /// <summary>
        /// Gets the motor configuration context mapper.
        /// </summary>
        private IMotorConfigContextMapper MotorConfigContextMapper { get; }
        #endregion Dependencies

        #region fromDatabase

        /// <summary>
        /// Gets (private set) die gelesenen Motordaten.
        /// </summary>
        private LinearMotorProductData LinearMotorProductData { get; set; }

        /// <summary>
        /// Gets die ausgewählte Umrichterserien-ID.
        /// </summary>
        private int? SelectedConverterSeriesId { get; set; }

        #endregion fromDatabase

        #region context dictionary

        /// <summary>
        /// Gets the context dictionary.
        /// </summary>
        protected Dictionary<string, object> ContextDictionary { get; set; }

        #endregion context dictionary

        #region ctor

        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigInputLinearMotorBuilderBehaviour"/> class.
        /// </summary>
        /// <param name="dbAdapterForMotors">Die Datenbankabstraktion im DomainServices.</param>
        /// <param name="motorVoltageDeterminator">Berechner für die korrekte Motorspannungsstufe</param>
        /// <param name="converterDataProvider">the converter data provider </param>
        /// <param name="converterSeriesIdToBeSelected">optional, wenn nicht angegeben, wird als Umrichter die Bestinmmung des Umrichters vorgenommen</param>
        /// <param name="portfolioSettings">Im Portfolio eingestellte Werte.</param>
        /// <param name="orderNumbers">Bekannte bzw. bereits abfragbare Bestellnummern.</param>
        /// <param name="linearMotorProductDataId">Die Bestellnummer des ausgewählten Motors.</param> 
        /// <param name="linearMotorDimSpecs">linear motor specicifations</param>
        /// <param name="mapper">mapper </param>
        /// <param name="configInputFromController">configuration inputs from the controller</param>
        /// <param name="culture">the used culture in controller</param>
        public ConfigInputLinearMotorBuilderBehaviour(
            IDBAdapterForLinearMotors dbAdapterForMotors,
            IMotorVoltageDeterminator motorVoltageDeterminator,
            IConverterDataProvider converterDataProvider,
            int? converterSeriesIdToBeSelected,
            IDictionary<string, object> portfolioSettings,
            IOrderNumbers orderNumbers,
            LinearMotorProductDataId linearMotorProductDataId,
            LinearMotorDimSpecs linearMotorDimSpecs,
            IMotorConfigContextMapper mapper,
            IEnumerable<IConfigInputFromController> configInputFromController,
            CultureInfo culture)
        {
            this.DbAdapterForLinearMotors = dbAdapterForMotors;
            this.MotorVoltageDeterminator = motorVoltageDeterminator;
            this.ConverterDataProvider = converterDataProvider;
            this.ConverterSeriesIdToBeSelected = converterSeriesIdToBeSelected;
            this.PortfolioSettings = portfolioSettings;
            this.OrderNumbers = orderNumbers;
            this.LinearMotorProductDataId = linearMotorProductDataId;
            this.LinearMotorDimSpecs = linearMotorDimSpecs;
            this.MotorConfigContextMapper = mapper;
            this.ConfigInputFromController = configInputFromController;
            this.Culture = culture;
            // Each instance, including each clone, starts with its own empty context. Values enter
            // only through the Append and Update methods.
            this.ContextDictionary = new Dictionary<string, object>();
        }

        #endregion ctor

        #region properties

        /// <summary>
        /// Setzt die ProductDataID hinter diesem Builder auf das übergebene Argument.
        /// Dies ist ein optionaler Schritt zum Setzen der Bestellnummer des Motors nachdem der Builder erstellt worden ist.
        /// </summary>
        /// <param name="productDataId">the new product data id </param>
        /// <exception cref="T:System.ArgumentException">Falls der Typ des <see paramref="productDataId" />-Parametes nicht zum Builder passt. </exception>
        // ReSharper disable once Br.MethodTooLong
        public void SetProductDataId(IProductDataID productDataId)
        {
            // Any id that is not a LinearMotorProductDataId, including null, is rejected, and the
            // previous id stays in place.
            if (productDataId is not LinearMotorProductDataId motorProductDataId)
            {
                throw new ArgumentException("productDataId");
            }

            this.LinearMotorProductDataId = motorProductDataId;
        }

        /// <summary>
        /// Überprüft, ob die Eingabeparameter des Builder "plausibel" sind.
        /// </summary>
        /// <returns>Ergebnis der Überprüfung.</returns>
        public bool CheckInputParameters()
        {
            // A missing adapter is treated as a programming error and throws. A missing product id
            // only yields false.
            if (this.DbAdapterForLinearMotors == null)
            {
                throw new ArgumentNullException("DbAdapterForLinearMotors");
            }

            if (this.LinearMotorProductDataId == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Liest alle Datenbankwerte
        /// </summary>
        // ReSharper disable once Br.MethodTooLong
        void IConfigInputBuilderBehaviour.ReadFromDatabase()
        {
            // The voltage level decides which motor data row is read. With a requested converter
            // series the level is determined for that series; otherwise the determinator chooses
            // the converter itself. Only the order number feeds the ProductId; both other parts
            // stay empty.
            MotorVoltageData relevantMotorVoltageData = this.ConverterSeriesIdToBeSelected.HasValue ?
                this.MotorVoltageDeterminator.GetRelevantMotorVoltageData(new MotorBaseTypeId(new ProductId(this.LinearMotorProductDataId.OrderNumber, string.Empty, string.Empty)), this.ConverterSeriesIdToBeSelected.Value, this.ConverterDataProvider, CancellationToken.None) :
                this.MotorVoltageDeterminator.GetRelevantMotorVoltageData(new MotorBaseTypeId(new ProductId(this.LinearMotorProductDataId.OrderNumber, string.Empty, string.Empty)), this.ConverterDataProvider, CancellationToken.None);

            // This must run after the voltage level is known, because the motor is looked up by
            // order number, terminal voltage and dimension specs together. It may yield null when
            // nothing matches, and IsProductAvailable reports that.
            this.LinearMotorProductData = this.DbAdapterForLinearMotors.GetMotorByConditions(
                this.LinearMotorProductDataId,
                relevantMotorVoltageData.MotorTerminalVoltage,
                this.LinearMotorDimSpecs);

            // This is read after the voltage determination, which may have selected the series.
            // The value is only stored here and is written to the context in
            // AppendContextWithDatabaseValues.
            this.SelectedConverterSeriesId = this.ConverterDataProvider.GetSelectedConverterSeriesId();
        }

        /// <summary>
        /// Retrieves the availability of the article.
        /// </summary>
        /// <returns>true if article is available, otherwise false.</returns>
        public bool IsProductAvailable()
        {
            // False both when ReadFromDatabase has not run or found no motor, and when the motor
            // has no operating data.
            return LinearMotorProductData != null && LinearMotorProductData.IsOpDataAvailable;
        }

        /// <summary>
        /// Erweitert die Context-Dictionary um Werte, die aus der graphischen Oberfläche erhoben wurden.
        /// </summary>
        public void AppendContextWithGraphValues()
        {
            var portfolioSettings = this.PortfolioSettings;

            // Portfolio values overwrite keys already in the context. A null portfolio adds
            // nothing. ToList takes a snapshot, so the portfolio itself is only read.
            portfolioSettings?.ToList().ForEach(
                x =>
                {
                    if (this.ContextDictionary.ContainsKey(x.Key))
                    {
                        this.ContextDictionary[x.Key] = x.Value;
                    }
                    else
                    {
                        this.ContextDictionary.Add(x.Key, x.Value);
                    }
                });

            // This runs after the portfolio loop, so the dimension-spec keys overwrite portfolio
            // entries with the same key.
            this.CollectDimSpecs4LinearMotors();
        }

        private void CollectDimSpecs4LinearMotors()
        {
            // A null product data id passes a null order number on to the adapter. Missing primary
            // data likewise passes null secondary section names.
            var primaryData = this.DbAdapterForLinearMotors.GetPrimarySectionsBasicData(this.LinearMotorProductDataId?.OrderNumber);
            var secondaryData  = this.DbAdapterForLinearMotors.GetSecondarySections(primaryData?.SecondarySection, primaryData?.SecondarySectionExt);
            // An unset maximum traversing distance is taken as 1.0. A secondary section that was
            // not found counts with length 0.0, so the calculator always gets numbers.
            SecondarySectionTracksCalculator secondarySectionCountCalculator = new SecondarySectionTracksCalculator(
                this.LinearMotorDimSpecs.MaxTraversingDistance.GetValueOrDefault(1.0),
                this.LinearMotorDimSpecs.SecondarySectionConfig,
                primaryData,
                secondaryData.Item1?.Length ?? 0.0,
                secondaryData.Item2?.Length ?? 0.0);

            // The count is kept as a double and goes into the context unrounded.
            double numberOfSecondarySections = secondarySectionCountCalculator.CalculateNumberOfSections();

            this.ContextDictionary[ConfigContextList.PrecisionCooler]       = this.LinearMotorDimSpecs.PrecisionCoolerNeeded;
            // Fixed at one primary section per track and, below, one secondary track. These are
            // not taken from the dim specs.
            this.ContextDictionary[ConfigContextList.PrimaryPerTrackCount]  = 1;
            this.ContextDictionary[ConfigContextList.SecondarySectionCount] = numberOfSecondarySections;
            this.ContextDictionary[ConfigContextList.SecondarySectionType]  = this.MotorConfigContextMapper.SecondarySectionType(this.LinearMotorDimSpecs.SecondarySectionConfig);
            this.ContextDictionary[ConfigContextList.SecondaryTrackCount]   = 1;
            this.ContextDictionary[ConfigContextList.HeatsinkProfiles]      = this.LinearMotorDimSpecs.HeatsinkProfilesNeeded;
        }

        /// <summary>
        /// Updates the Context-Dictionary with the inputs from the controller.
        /// </summary>
        public virtual void UpdateContextWithControllerValues()
        {
            // Controller inputs run in sequence order, and each may overwrite any key, including
            // portfolio and dimension values. Call this after the Append methods if controller
            // input is to win. A null sequence is skipped.
            this.ConfigInputFromController?.ForEach(input =>
            {
                input.UpdateContextWithUserInput(this.ContextDictionary);
            });
        }

        /// <summary>
        /// Erweitert die Context-Dictionary um Werte, die aus der Datenbank erhoben werden.
        /// </summary>
        public void AppendContextWithDatabaseValues()
        {
            // ReadFromDatabase must have found a motor first. LinearMotorProductData, its
            // BasicData and OpData are dereferenced without a null check.
            this.ContextDictionary[ConfigContextList.SeriesID]         = LinearMotorProductData.BasicData.SeriesId;
            this.ContextDictionary[ConfigContextList.CoolingMethodMotor] = this.MotorConfigContextMapper.CoolingMethod(this.LinearMotorProductData.OpData.CoolingMethod);
            // The connection is always DflyPow, independent of the motor data.
            this.ContextDictionary[ConfigContextList.MotorConnection]  = this.MotorConfigContextMapper.Connection(Connection.DflyPow);
            // May store a null value when no converter series was selected.
            this.ContextDictionary[ConfigContextList.SelectedConverterSeriesId]  = this.SelectedConverterSeriesId;
        }

        /// <summary>
        /// Erstellt eine <see cref="ConfigInput"/> Instanz aus den Bestellnummern, den Motordaten und der Context-Dictionary.
        /// </summary>
        /// <returns>Eine <see cref="ConfigInput"/> Instanz.</returns>
        public ConfigInput BuildConfigInput()
        {
            return new ConfigInput(
                new OrderNumbers(
                    this.OrderNumbers?.PrimaryOrderNumber ?? string.Empty,
                    this.OrderNumbers?.SecondaryOrderNumbers ?? new List<IOrderNumberWithQuantity>(),
                    this.LinearMotorProductData.ProductId.OrderNumber),
                new ConfigContext(this.ContextDictionary),
                this.Culture);
        }

        /// <summary>
        /// Gets principal order number.
        /// </summary>
        /// <returns>main order number.</returns>
        public string GetPrimaryOrderNumber()
        {
            // Unlike BuildConfigInput, there is no null fallback here. OrderNumbers must be set.
            return this.OrderNumbers.PrimaryOrderNumber;
        }

        #endregion properties

        #region Clone

        /// <summary>
        /// Clonen der Objekt.
        /// </summary>
        /// <returns>geclontes objekt.</returns>
        public IConfigInputBuilderBehaviour Clone()
        {
            // The DB adapter, voltage determinator and context mapper are shared with the clone;
            // the other inputs are cloned. Read motor data, the selected series and the context
            // dictionary are not carried over. The clone starts with an empty context and must
            // read from the database again.
            return new ConfigInputLinearMotorBuilderBehaviour(
                this.DbAdapterForLinearMotors,
                this.MotorVoltageDeterminator,
                this.ConverterDataProvider?.Clone(),
                this.ConverterSeriesIdToBeSelected,
                this.PortfolioSettings?.CloneDictionary(s => s, o => o),
                this.OrderNumbers?.Clone(),
                this.LinearMotorProductDataId?.Clone() as LinearMotorProductDataId,
                this.LinearMotorDimSpecs?.Clone(),
                this.MotorConfigContextMapper,
                this.ConfigInputFromController?.ToList().CloneList(),
                this.Culture?.Clone() as CultureInfo);
        }

        /// <summary>
        /// Equalitycheck of motor articles.
        /// </summary>
        /// <param name="obj">other object.</param>
        /// <returns>Equality of objects.</returns>
        public override bool Equals(object obj)
        {
            // Only constructor inputs are compared. Read motor data and the context dictionary do
            // not take part.
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (!(obj is ConfigInputLinearMotorBuilderBehaviour other))
            {
                return false;
            }

            // Controller inputs are compared in order, so the same inputs in a different order
            // count as unequal.
            if (!this.ConfigInputFromController.SequenceEqualSafe(other.ConfigInputFromController))
            {
                return false;
            }

            if (!EqualityComparer<IDBAdapterForLinearMotors>.Default.Equals(this.DbAdapterForLinearMotors, other.DbAdapterForLinearMotors))
            {
                return false;
            }

            if (!EqualityComparer<IMotorVoltageDeterminator>.Default.Equals(this.MotorVoltageDeterminator, other.MotorVoltageDeterminator))
            {
                return false;
            }

            if (!EqualityComparer<IConverterDataProvider>.Default.Equals(this.ConverterDataProvider, other.ConverterDataProvider))
            {
                return false;
            }

            if (this.ConverterSeriesIdToBeSelected != other.ConverterSeriesIdToBeSelected)
            {
                return false;
            }

            if (!this.PortfolioSettings.DictionariesEqual(other.PortfolioSettings))
            {
                return false;
            }

            // Two null order-number sets are equal; exactly one null set is unequal.
            if (this.OrderNumbers == null || other.OrderNumbers == null)
            {
                if (this.OrderNumbers != null || other.OrderNumbers != null)
                {
                    return false;
                }
            }
            else if (!this.OrderNumbers.Equals(other.OrderNumbers))
            {
                return false;
            }

            if (!EqualityComparer<LinearMotorProductDataId>.Default.Equals(this.LinearMotorProductDataId, other.LinearMotorProductDataId))
            {
                return false;
            }

            if (!EqualityComparer<LinearMotorDimSpecs>.Default.Equals(this.LinearMotorDimSpecs, other.LinearMotorDimSpecs))
            {
                return false;
            }

            if (!EqualityComparer<IMotorConfigContextMapper>.Default.Equals(this.MotorConfigContextMapper, other.MotorConfigContextMapper))
            {
                return false;
            }

            if (!EqualityComparer<CultureInfo>.Default.Equals(this.Culture, other.Culture))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Create hash code of motor object.
        /// </summary>
        /// <returns>hash code of object.</returns>
        public override int GetHashCode()
        {
            int hashCode = 17;
            hashCode += this.DbAdapterForLinearMotors?.GetHashCode() ?? 0;
            hashCode += this.MotorVoltageDeterminator?.GetHashCode() ?? 0;
            hashCode += this.ConverterDataProvider?.GetHashCode() ?? 0;
            hashCode += this.ConverterSeriesIdToBeSelected?.GetHashCode() ?? 0;
            // The aggregate is seeded with the running hash and combines entries by XOR, so the
            // order in which the dictionary yields its entries does not matter, as in Equals.
            hashCode += this.PortfolioSettings?.Aggregate(hashCode, (prev, cur) => prev ^ HashCode.Combine(cur.Key, cur.Value)) ?? 0;
            hashCode += this.OrderNumbers?.GetHashCode() ?? 0;
            hashCode += this.LinearMotorProductDataId?.GetHashCode() ?? 0;
            hashCode += this.LinearMotorDimSpecs?.GetHashCode() ?? 0;
            hashCode += this.MotorConfigContextMapper?.GetHashCode() ?? 0;
            // Seeded with the running hash, like the portfolio entries, so the same inputs in a
            // different order give a different hash.
            hashCode += this.ConfigInputFromController?.Aggregate(hashCode, (prev, cur) => HashCode.Combine(prev, cur)) ?? 0;
            hashCode += this.Culture?.GetHashCode() ?? 0;
            return hashCode;
        }
        #endregion Clone
    }
