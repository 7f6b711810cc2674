/*
 * Builds the configuration input for a motor with a gearbox and gearbox adapter, from a product
 * data ID, database lookups, graph settings and controller input. SetProductDataId stores the ID
 * and derives the base type order number. ReadFromDatabase then loads the motor, gearbox general
 * data and adapter product data into private properties, and IsProductAvailable checks them. The
 * context dictionary is filled by three methods: first graph values, then controller input, then
 * database values, with later writes replacing earlier ones for the same key. BuildConfigInput
 * wraps that dictionary together with the gearbox order numbers. AppendContextWithDatabaseValues
 * and BuildConfigInput read the data loaded by ReadFromDatabase, so that method must run before
 * them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.ConfigurationEngineInterface.Implementation;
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
using static Siemens.Sizer.ConfigurationEngineInterface.ConfigContextList;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Tools;

namespace Shared.Motor.DomainServices.UpdateArticles.ConfigInputBuilder.GearboxAdapter
{
    /// <summary>
    ///     G1BA order numbers set in Specification Proposal need the adaption here
    ///     A gearbox adapter is needed if ConverterType 6GG1 is used and motor FB and frame sizes 180 up to 315 are selected.
    ///     ConverterDataProvider and DbAdapterForMotor are needed.
    ///     This class does select a gearbox adapter set and change the default order number, if CE can not use it as it is.
    /// </summary>
    public class ConfigInputGearboxAdapterBuilderBehaviour : EqualityComparerBase<ConfigInputGearboxAdapterBuilderBehaviour>, IConfigInputBuilderBehaviour, ICloneable<IConfigInputBuilderBehaviour>
    {
        /// <summary>
        ///     method to create a deep copy of this class
        /// </summary>
        public IConfigInputBuilderBehaviour Clone()
        {
            // The database adapter, voltage determinator and mapper are shared by reference, while
            // the converter data provider must implement ICloneable<IConverterDataProvider> or the
            // cast throws. The context dictionary and the loaded product data are not passed on,
            // so the copy starts with an empty context and must read from the database again.
            return new ConfigInputGearboxAdapterBuilderBehaviour(DbAdapterForMotors,
                MotorVoltageDeterminator,
                ((ICloneable<IConverterDataProvider>)ConverterDataProvider)?.Clone(),
                IgnoreSelectedFcIfMotorNotAvailableFor,
                PortfolioSettings?.CloneDictionary(s => s, o => o),
                DimSpecs?.CloneDictionary(s => s, o => o),
                GearboxOrderNumbers?.Clone(),
                MotorProductDataId?.Clone() as MotorProductDataId,
                MotorBaseTypeOrderNumber,
                DimensioningSpecifications?.Clone(),
                MotorPortfolioSelectionSettings?.Clone(),
                StandardSupplySystem,
                MotorConfigContextMapper,
                ConfigInputFromController?.ToList().CloneList(),
                Culture?.Clone() as CultureInfo);
        }
        /// <summary>
        ///     method implements the equals method for the class ConfigInputGearboxAdapterBuilderBehaviour
        /// </summary>
        /// <param name="obj"></param>
        /// <returns>bool</returns>
        public override bool Equals(object obj)
        {
            // Equality covers only the constructor inputs, including any ID set later through
            // SetProductDataId. The context dictionary and the loaded product data are ignored, so
            // two instances at different stages of a build can compare equal.
            if (ReferenceEquals(this, obj)) return true;
            if (!(obj is ConfigInputGearboxAdapterBuilderBehaviour toCompare)) return false;

            if (!ConfigInputFromController.SequenceEqualSafe(toCompare.ConfigInputFromController)) return false;
            if (!EqualityComparer<IDBAdapterForMotors>.Default.Equals(DbAdapterForMotors, toCompare.DbAdapterForMotors)) return false;
            if (!EqualityComparer<IMotorVoltageDeterminator>.Default.Equals(MotorVoltageDeterminator, toCompare.MotorVoltageDeterminator)) return false;
            if (!EqualityComparer<IConverterDataProvider>.Default.Equals(ConverterDataProvider, toCompare.ConverterDataProvider)) return false;
            if (IgnoreSelectedFcIfMotorNotAvailableFor != toCompare.IgnoreSelectedFcIfMotorNotAvailableFor) return false;
            if (!PortfolioSettings.DictionariesEqual(toCompare.PortfolioSettings)) return false;
            if (!DimSpecs.DictionariesEqual(toCompare.DimSpecs)) return false;
            // Two null order-number sets are equal, and null against non-null is unequal. When
            // this side is non-null, the comparison is left to the order numbers' own Equals.
            if (GearboxOrderNumbers == null && toCompare.GearboxOrderNumbers != null ||
                GearboxOrderNumbers != null && !GearboxOrderNumbers.Equals(toCompare.GearboxOrderNumbers))
                return false;
            if (!EqualityComparer<MotorProductDataId>.Default.Equals(MotorProductDataId, toCompare.MotorProductDataId)) return false;
            if (!string.Equals(MotorBaseTypeOrderNumber, toCompare.MotorBaseTypeOrderNumber)) return false;
            if (!EqualityComparer<MotorDimensioningSpecifications>.Default.Equals(DimensioningSpecifications, toCompare.DimensioningSpecifications)) return false;
            if (!EqualityComparer<MotorPortfolioSelectionSettings>.Default.Equals(MotorPortfolioSelectionSettings, toCompare.MotorPortfolioSelectionSettings))
                return false;
            if (StandardSupplySystem != toCompare.StandardSupplySystem) return false;
            if (!EqualityComparer<IMotorConfigContextMapper>.Default.Equals(MotorConfigContextMapper, toCompare.MotorConfigContextMapper)) return false;
            if (!EqualityComparer<CultureInfo>.Default.Equals(Culture, toCompare.Culture)) return false;
            return true;
        }

        /// <summary>
        ///     method implements the GetHashCode
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            unchecked
            {
                // Each member adds its hash to the running total, and unchecked lets the sum wrap
                // around instead of throwing on overflow. Null members add zero.
                var hashCode = 17;
                hashCode += (DbAdapterForMotors)?.GetHashCode() ?? 0;
                hashCode += MotorVoltageDeterminator?.GetHashCode() ?? 0;
                hashCode += ConverterDataProvider?.GetHashCode() ?? 0;
                hashCode += IgnoreSelectedFcIfMotorNotAvailableFor.GetHashCode();
                // The fold is seeded with the running hash, and dictionary entries are combined by
                // XOR, so their enumeration order does not matter, as in Equals.
                hashCode += PortfolioSettings?.Aggregate(hashCode,
                    (prev, cur) => prev ^ HashCode.Combine(cur.Key, cur.Value)) ?? 0;
                hashCode += DimSpecs?.Aggregate(hashCode,
                    (prev, cur) => prev ^ HashCode.Combine(cur.Key, cur.Value)) ?? 0;
                hashCode += (GearboxOrderNumbers)?.GetHashCode() ?? 0;
                hashCode += (MotorProductDataId)?.GetHashCode() ?? 0;
                hashCode += MotorBaseTypeOrderNumber?.GetHashCode() ?? 0;
                hashCode += (DimensioningSpecifications)?.GetHashCode() ?? 0;
                hashCode += (MotorPortfolioSelectionSettings)?.GetHashCode() ?? 0;
                hashCode += StandardSupplySystem.GetHashCode();
                hashCode += MotorConfigContextMapper?.GetHashCode() ?? 0;
                // The controller inputs are folded with HashCode.Combine, which depends on their
                // order. HashCode.Combine is also seeded per process, so these values are not
                // stable across runs and must not be stored.
                hashCode += ConfigInputFromController?.Aggregate(hashCode,
                    (prev, cur) => HashCode.Combine(prev, cur)) ?? 0;
                hashCode += Culture?.GetHashCode() ?? 0;
                return hashCode;
            }
        }

        /// <summary>
        ///     constructor of ConfigInputGearboxAdapterBuilderBehaviour
        /// </summary>
        public ConfigInputGearboxAdapterBuilderBehaviour(
            IDBAdapterForMotors dbAdapterForMotors,
            IMotorVoltageDeterminator motorVoltageDeterminator,
            IConverterDataProvider converterDataProvider,
            bool ignoreSelectedFcIfMotorNotAvailableFor,
            IDictionary<string, object> portfolioSettings,
            IDictionary<string, object> dimSpecs,
            IOrderNumbers gearboxOrderNumbers,
            MotorProductDataId motorProductDataId,
            string motorBaseTypeOrderNumber,
            MotorDimensioningSpecifications dimensioningSpecifications,
            MotorPortfolioSelectionSettings motorPortfolioSelectionSettings,
            StandardSupplySystem standardSupplySystem,
            IMotorConfigContextMapper mapper,
            IEnumerable<IConfigInputFromController> configInputFromController, CultureInfo culture)
        {
            //readonly means in this case: interlinking of composite object; no cloning possible
            DbAdapterForMotors = dbAdapterForMotors;
            // Every dependency is kept exactly as passed, and none is checked for null here. A
            // missing database adapter only shows up in CheckInputParameters.
            MotorVoltageDeterminator = motorVoltageDeterminator;
            ConverterDataProvider = converterDataProvider;
            IgnoreSelectedFcIfMotorNotAvailableFor = ignoreSelectedFcIfMotorNotAvailableFor;
            PortfolioSettings = portfolioSettings;
            DimSpecs = dimSpecs;
            GearboxOrderNumbers = gearboxOrderNumbers;
            MotorProductDataId = motorProductDataId;
            MotorBaseTypeOrderNumber = motorBaseTypeOrderNumber;
            DimensioningSpecifications = dimensioningSpecifications;
            MotorPortfolioSelectionSettings = motorPortfolioSelectionSettings;
            StandardSupplySystem = standardSupplySystem;
            MotorConfigContextMapper = mapper;
            ConfigInputFromController = configInputFromController;
            Culture = culture;
            // The context is the one piece of state not taken from a parameter, so each instance
            // starts with an empty context.
            ContextDictionary = new Dictionary<string, object>();
        }

        /// <summary>
        ///     Motor/Gearbox and Gearboxadapter product data, have to be set as properties, for internal use only
        /// </summary>
        private MotorProductData MotorProductData { get; set; }
        /// <summary>
        /// This and the adapter product data stay null until ReadFromDatabase sets them, and
        /// IsProductAvailable reports false while they are null.
        /// </summary>
        private GearBoxGeneralData GearBoxGeneralData { get; set; }
        private GearBoxAdapterProductData GearBoxAdapterProductData { get; set; }

        private IDBAdapterForMotors DbAdapterForMotors { get; }
        private IEnumerable<IConfigInputFromController> ConfigInputFromController { get; }
        private IMotorVoltageDeterminator MotorVoltageDeterminator { get; }
        public IConverterDataProvider ConverterDataProvider { get; }
        public bool IgnoreSelectedFcIfMotorNotAvailableFor { get; }
        private IDictionary<string, object> PortfolioSettings { get; }
        private IDictionary<string, object> DimSpecs { get; }
        private IOrderNumbers GearboxOrderNumbers { get; }
        /// <summary>
        /// These two have setters because SetProductDataId replaces the values given to the
        /// constructor.
        /// </summary>
        private MotorProductDataId MotorProductDataId { get; set; }
        private string MotorBaseTypeOrderNumber { get; set; }
        private MotorDimensioningSpecifications DimensioningSpecifications { get; }
        private MotorPortfolioSelectionSettings MotorPortfolioSelectionSettings { get; }
        private StandardSupplySystem StandardSupplySystem { get; }
        private CultureInfo Culture { get; }
        private IMotorConfigContextMapper MotorConfigContextMapper { get; }
        /// <summary>
        /// Every context method writes into this one shared dictionary, and BuildConfigInput hands
        /// it to the config context.
        /// </summary>
        protected Dictionary<string, object> ContextDictionary { get; set; }

        /// <summary>
        ///     method sets the product data ID
        /// </summary>
        public void SetProductDataId(IProductDataID productDataId)
        {
            // Anything that is not a MotorProductDataId, including null, is rejected with an
            // ArgumentException whose message is only the parameter name.
            MotorProductDataId = productDataId as MotorProductDataId ??
                                 throw new System.ArgumentException(nameof(productDataId));
            // The base type order number is always derived from the new ID, overwriting the
            // constructor value, and is later written into the context because the graph does not
            // supply it.
            MotorBaseTypeOrderNumber = MotorProductDataId.GetBaseTypeOrderNumber();
        }

        /// <summary>
        ///     Method checks the input paramters
        /// </summary>
        /// <returns></returns>
        public bool CheckInputParameters()
        {
            // A missing database adapter is a hard error, while a missing product data ID just
            // means there is nothing to build, so it returns false.
            if (DbAdapterForMotors is null) throw new System.ArgumentNullException(nameof(DbAdapterForMotors));
            if (MotorProductDataId is null) return false;

            return true;
        }

        /// <summary>
        ///     method reads additinal data to the motor data from database needed for order number building
        /// </summary>
        public void ReadFromDatabase()
        {
            // The first voltage lookup uses the base type and the converter. MotorProductDataId
            // and MotorPortfolioSelectionSettings are used without null checks, so both must be
            // set before this runs.
            var motorVoltageInformation =
                MotorVoltageDeterminator.GetRelevantMotorVoltageInformation(MotorProductDataId.MotorBaseTypeId,
                    ConverterDataProvider);

            // Solutions identified by connection need the motor connection and the standard supply
            // system in the lookup; other solutions are matched only by base type, voltage,
            // dimensioning and solution.
            if (MotorPortfolioSelectionSettings.MotorSolution.MapToType().IdentifyByConnection())
            {
                MotorProductData = DbAdapterForMotors.GetMotorByConditions(MotorProductDataId.MotorBaseTypeId,
                    MotorProductDataId.MotorConnection,
                    motorVoltageInformation,
                    DimensioningSpecifications,
                    MotorPortfolioSelectionSettings.MotorSolution,
                    StandardSupplySystem);

                // The retry happens only when a motor was found but has no operational data and
                // the flag is set. A null motor gives null == false, which is false, so there is
                // no retry. The voltage is then taken from the supply voltage for the found
                // motor's series (0 if it has no basic data), and the result replaces the first
                // one even if it is still unusable.
                if (MotorProductData?.IsOperationalDataAvailable == false && IgnoreSelectedFcIfMotorNotAvailableFor)
                {
                    motorVoltageInformation =
                        MotorVoltageDeterminator.GetMotorVoltageInformationFromSupplyVoltage(
                            MotorProductData?.BasicData?.SeriesId ?? 0
                            , ConverterDataProvider);

                    MotorProductData = DbAdapterForMotors.GetMotorByConditions(MotorProductDataId.MotorBaseTypeId,
                        MotorProductDataId.MotorConnection,
                        motorVoltageInformation,
                        DimensioningSpecifications,
                        MotorPortfolioSelectionSettings.MotorSolution,
                        StandardSupplySystem);
                }
            }
            else
            {
                MotorProductData = DbAdapterForMotors.GetMotorByConditions(MotorProductDataId.MotorBaseTypeId,
                    motorVoltageInformation,
                    DimensioningSpecifications,
                    MotorPortfolioSelectionSettings.MotorSolution);

                // This is the same fallback as in the connection branch, using the lookup without
                // connection and supply system.
                if (MotorProductData?.IsOperationalDataAvailable == false && IgnoreSelectedFcIfMotorNotAvailableFor)
                {
                    motorVoltageInformation =
                        MotorVoltageDeterminator.GetMotorVoltageInformationFromSupplyVoltage(
                            MotorProductData?.BasicData?.SeriesId ?? 0,
                            ConverterDataProvider);

                    MotorProductData = DbAdapterForMotors.GetMotorByConditions(MotorProductDataId.MotorBaseTypeId,
                        motorVoltageInformation,
                        DimensioningSpecifications,
                        MotorPortfolioSelectionSettings.MotorSolution);
                }
            }
           
            // The lubricant type is null when no dimensioning specifications were given, and the
            // lookup then receives null.
            GearBoxGeneralData = DbAdapterForMotors.GetGearBoxGeneralData(
                MotorProductDataId.GearboxFullOrderNo, DimensioningSpecifications?.GearLubricantType);

            //get gearbox adpater product data
            GearBoxAdapterProductData = DbAdapterForMotors.GetGearBoxAdapterByFullOrderNo(
                MotorProductDataId.AdapterFullOrderNo, MotorProductDataId.GearboxFullOrderNo);
        }

        /// <summary>
        ///     method returns a bool if product is available
        /// </summary>
        /// <returns></returns>
        public bool IsProductAvailable()
        {
            // All three lookups must have produced data, and the motor must have operational data;
            // before ReadFromDatabase this returns false.
            return MotorProductData != null &&
                   MotorProductData.IsOperationalDataAvailable &&
                   GearBoxGeneralData != null &&
                   GearBoxAdapterProductData != null;
        }

        /// <summary>
        ///     method appends the context dictionary with values from the graph
        /// </summary>
        public void AppendContextWithGraphValues()
        {
            //append context with graph values
            PortfolioSettings?.ToList().ForEach(x =>
            {
                // Entries are inserted or overwritten. Because the portfolio settings are applied
                // before the dimensioning specs, a key present in both ends up with the
                // dimensioning value.
                if (ContextDictionary.ContainsKey(x.Key))
                    ContextDictionary[x.Key] = x.Value;
                else
                    ContextDictionary.Add(x.Key, x.Value);
            });

            // Dimensioning specs are applied second, so for shared keys they win over the
            // portfolio settings.
            DimSpecs?.ToList().ForEach(x =>
            {
                if (ContextDictionary.ContainsKey(x.Key))
                    ContextDictionary[x.Key] = x.Value;
                else
                    ContextDictionary.Add(x.Key, x.Value);
            });

            //set motor base type order number as this value is not passed by the graph
            if (ContextDictionary.ContainsKey(ConfigContextList.MotorBaseTypeOrderNumber))
                ContextDictionary[ConfigContextList.MotorBaseTypeOrderNumber] = MotorBaseTypeOrderNumber;
            else
                ContextDictionary.Add(ConfigContextList.MotorBaseTypeOrderNumber, MotorBaseTypeOrderNumber); //MotorBaseTypeOrderNumber
        }

        /// <summary>
        ///     method updates the context with the values from the config input controller
        /// </summary>
        public virtual void UpdateContextWithControllerValues()
        {
            // Each controller input edits the shared dictionary in sequence, so a later input sees
            // and can overwrite what earlier ones wrote.
            ConfigInputFromController?.ForEach(input => { input.UpdateContextWithUserInput(ContextDictionary); });
        }

        /// <summary>
        ///     method appends the context dictionary with values from the database
        /// </summary>
        public void AppendContextWithDatabaseValues()
        {
            // The indexer inserts or overwrites, so these database values replace any graph or
            // controller values under the same keys. This requires non-null gearbox and motor data
            // from ReadFromDatabase, or it throws NullReferenceException.
            ContextDictionary[SeriesID] = (int)GearBoxGeneralData.SeriesId;
            ContextDictionary[MotorFrequency] = (int)MotorProductData.OperationalData.Frequency.Value;
            // The mapper turns the motor's cooling method, connection and temperature class into
            // the values the context expects.
            ContextDictionary[CoolingMethodMotor] =
                MotorConfigContextMapper.CoolingMethod(MotorProductData.BasicData.CoolingMethod);
            ContextDictionary[MotorConnection] =
                MotorConfigContextMapper.Connection(MotorProductData.OperationalData.Connection);
            ContextDictionary[MotorPoleCount] = MotorProductData.BasicData.NumberOfPoles;
            ContextDictionary[TemperatureClassUtilization] =
                MotorConfigContextMapper.TemperatureClass(MotorProductData.OperationalData.TemperatureClass);
            ContextDictionary[MotorRatedPower] = MotorProductData.OperationalData.RatedPower;
            ContextDictionary[MotorRatedSpeed] = MotorProductData.OperationalData.RatedSpeed;
            // A missing operational data object or winding voltage stays null. Otherwise the value
            // goes through double into long, which truncates toward zero, so 400.7 becomes 400.
            ContextDictionary[WindingVoltage] =
                (long?)(double?)(MotorProductData.OperationalData?.WindingVoltage);

            // The adapter's order number and its short options, split from the stored string, are
            // combined into one full order number.
            var adapterFullOrderNumber = new OrderNumberOperations(GearBoxAdapterProductData.GeneralData.OrderNumber,
                OrderNumberOperations.SplitShortOptions(GearBoxAdapterProductData.GeneralData.ShortOptions));

            // The adapter found in the database is offered under this key as the default adapter.
            ContextDictionary[DefaultGearboxAdapter] = adapterFullOrderNumber.GetOrderNumberWithShortOptionsAsString();
        }

        /// <summary>
        ///     method builds the config input for the CE calculation
        /// </summary>
        /// <returns>CE ConfigInput</returns>
        public ConfigInput BuildConfigInput()
        {
            // Missing gearbox order numbers fall back to an empty primary number and an empty
            // secondary list. The gearbox order number must come from ReadFromDatabase, or
            // GearBoxGeneralData is null and this throws.
            return new ConfigInput(
                new OrderNumbers(GearboxOrderNumbers?.PrimaryOrderNumber ?? string.Empty,
                    GearboxOrderNumbers?.SecondaryOrderNumbers ?? new List<IOrderNumberWithQuantity>(),
                    GearBoxGeneralData.OrderNumber),
                new ConfigContext(ContextDictionary),
                Culture);
        }

        /// <summary>
        ///     method returns the primary order number of the selected gearbox adapter
        /// </summary>
        /// <returns></returns>
        public string GetPrimaryOrderNumber()
        {
            // Unlike BuildConfigInput, there is no fallback here: GearboxOrderNumbers must be
            // non-null.
            return GearboxOrderNumbers.PrimaryOrderNumber;
        }
    }
}
