using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Plugin;
using Desktop.Common.Infrastructure.Commons;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.ProductFilter;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Common.Infrastructure.Commons.Persistence.DataModels;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using Shared.Motor.Infrastructure.Persistence;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.LinearMotor;
using Shared.Motor.DomainModel.LoadData;
using Shared.Motor.DomainModel.ProductData;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.ConfigurationEngineInterface.Implementation;
using Siemens.Sizer.Significance;

namespace Desktop.Motor.PlugIn.Types
{
    public partial class Motor : IMotor
    {
        #region Access to Motor Data

        /// <summary>
        /// Storage holds the status as an int, which is cast straight to ValidationResult; an
        /// absent key yields null, so callers must treat null as "no status recorded".
        /// </summary>
        private ValidationResult? GetDimensioningStatusGearBoxFitsMotor()
        {
            return Storage.TryGetValue(ReadOnlyMotor, "DimensioningStatusGearBoxFitsMotor", out int validationResult) ? (ValidationResult)validationResult : null;
        }

        /// <summary>
        /// The storage key is "DimensionStatusServiceFactor", which is not spelled like the method
        /// name, so search for that exact key when tracing where the value is written.
        /// </summary>
        public ValidationResult? GetDimensioningStatusServiceFactor()
        {
            return Storage.TryGetValue(ReadOnlyMotor, "DimensionStatusServiceFactor",
                out int validationResult)
                ? (ValidationResult)validationResult
                : null;
        }

        /// <summary>
        /// Null means either that the key is absent or that a null was stored; callers cannot tell
        /// the two apart.
        /// </summary>
        private bool? GetIsLinearMotor()
        {
            return Storage.TryGetValue(ReadOnlyMotor, "IsLinearMotor", out bool? linearMotor) ? linearMotor : null;
        }

        public double? GetSumOfMotorInertia()
        {
            return Storage.TryGetValue(ReadOnlyMotor, "SumOfMotorInertia", out double? sumOfMotorInertia)
                ? sumOfMotorInertia
                : null;
        }

        /// <summary>
        /// NaN is treated the same as a missing key. For example, a stored NaN returns null, while
        /// a stored 50.0 returns 50.0.
        /// </summary>
        public double? GetRequiredOutputFrequency()
        {
            if (!Storage.TryGetValue(ReadOnlyMotor, "RequiredOutputFrequency",
                    out double requiredOutputFrequency) || double.IsNaN(requiredOutputFrequency))
            {
                return null;
            }

            return requiredOutputFrequency;
        }

        public Connection? GetConnectionType()
        {
            return MotorEnumPersistenceMapper.ToDomain(
                ReadOnlyMotorPersistence.GetConnectionType(SizerMotor));
        }

        /// <summary>
        /// Both flags must be known before they are combined. If either GetIsBrakeRequired or
        /// GetDynamicBrakeCheckSelected returns null, the result is null; otherwise the pair of
        /// bools is mapped by GetBrakeRequiredEnumFromFlags.
        /// </summary>
        public BrakeRequired? GetBrakeRequired()
        {
            bool? isBrakeRequired = GetIsBrakeRequired();
            bool? dynamicBrakeCheckSelected = GetDynamicBrakeCheckSelected();
            if (isBrakeRequired.HasValue == false || dynamicBrakeCheckSelected.HasValue == false)
            {
                return null;
            }

            return BrakeRequiredExtensionMethods.GetBrakeRequiredEnumFromFlags(isBrakeRequired.Value, dynamicBrakeCheckSelected.Value);
        }

        public bool? GetIsBrakeRequired()
        {
            return ReadOnlyMotorPersistence.GetIsBrakeRequired(SizerMotor);
        }

        public bool? GetDynamicBrakeCheckSelected()
        {
            return ReadOnlyMotorPersistence.GetDynamicBrakeCheckSelected(SizerMotor);
        }

        public GearLubricant? GetRequiredGearLubricant()
        {
            return MotorEnumPersistenceMapper.ToDomain(ReadOnlyMotorPersistence.GetRequiredGearLubricant(SizerMotor));
        }

        public GearBoxRating? GetGearBoxRating()
        {
            return MotorEnumPersistenceMapper.ToDomain(ReadOnlyMotorPersistence.GetGearBoxRating(SizerMotor));
        }

        public EfficiencyClass? GetRequiredEnergyEfficiency()
        {
            return MotorEnumPersistenceMapper.ToDomain(ReadOnlyMotorPersistence.GetRequiredEnergyEfficiency(SizerMotor));
        }

        public PoleSpeedFrequencySelection? GetPoleSpeedFrequencySelection()
        {
            return MotorEnumPersistenceMapper.ToDomain(ReadOnlyMotorPersistence.GetPoleSpeedFrequencySelection(SizerMotor));
        }

        public WindingsSelection? GetWindingsSelection()
        {
            return MotorEnumPersistenceMapper.ToDomain(ReadOnlyMotorPersistence.GetWindingsSelection(SizerMotor));
        }

        public TemperatureClass? GetTemperatureClass()
        {
            return MotorEnumPersistenceMapper.ToDomain(ReadOnlyMotorPersistence.GetTemperatureClass(SizerMotor));
        }

        public SpeedRange? GetRequiredSpeedRange()
        {
            return MotorEnumPersistenceMapper.ToDomain(ReadOnlyMotorPersistence.GetRequiredSpeedRange(SizerMotor));
        }

        public PulseFrequency? GetPulseFrequency()
        {
            return MotorEnumPersistenceMapper.ToDomain(ReadOnlyMotorPersistence.GetPulseFrequency(SizerMotor));
        }

        public InverterMounting? GetInverterMounting()
        {
            return MotorEnumPersistenceMapper.ToDomain(ReadOnlyMotorPersistence.GetInverterMounting(SizerMotor));
        }

        public InverterMounting? GetInverterMountingOfProduct()
        {
            return MotorEnumPersistenceMapper.ToDomain(ReadOnlyMotorPersistence.GetInverterMountingOfProduct(SizerMotor));
        }

        public DaisyChain? GetDaisyChainSupply()
        {
            return MotorEnumPersistenceMapper.ToDomain(ReadOnlyMotorPersistence.GetDaisyChainSupply(SizerMotor));
        }

        /// <summary>
        /// True only when GetSelectedBaseTypeDataId can build an id (order number present and
        /// connection known) and the availability status is anything other than
        /// NotAvailableInDatabase.
        /// </summary>
        public bool IsMotorOrDriveSystemSelectedAndAvailableInDatabase()
        {
            return GetSelectedBaseTypeDataId() != null && GetDimensioningStatusProductAvailableInDataBase() !=
                ValidationResult.NotAvailableInDatabase;
        }

        /// <summary>
        /// Returns null when the raw order number is null or empty, or when the connection type is
        /// unknown. Otherwise it builds the id from the raw order number, the base-type short
        /// options (empty when persistence returns null), the connection, and the gearbox and
        /// adapter order numbers.
        /// </summary>
        public MotorProductDataId GetSelectedBaseTypeDataId()
        {
            string selectedBaseTypeOrderNumber = GetSelectedBaseTypeOrderNumberRaw();

            Connection? connection = GetConnectionType();
            string shortOptions = ReadOnlyMotorPersistence.GetBaseTypeShortOptions(SizerMotor) ?? string.Empty;

            if (string.IsNullOrEmpty(selectedBaseTypeOrderNumber) || !connection.HasValue)
            {
                return null;
            }

            // The third ProductId argument is always an empty string here; only the order number
            // and short options identify the base type.
            MotorBaseTypeId selectedBaseTypeOrderNumberId =
                new MotorBaseTypeId(new ProductId(selectedBaseTypeOrderNumber, shortOptions, string.Empty));

            // These lookups run only after the early return, so the article containers are not
            // read for an incomplete selection.
            string gwOrderNo = GetGearboxFullOrderNoFromArticle();
            string agwOrderNo = GetAdapterFullOrderNoFromArticle();

            return new MotorProductDataId(selectedBaseTypeOrderNumberId, connection.Value, gwOrderNo, agwOrderNo);
        }

        /// <summary>
        /// Returns an adapter order number only for a geared motor whose gearbox coupling is
        /// DirectCoupling; every other case returns an empty string. The number comes from the
        /// first Normal article in the "AdapterGearbox" container, or is empty when there is none.
        /// </summary>
        private string GetAdapterFullOrderNoFromArticle()
        {
            var isGearedMotor = IsGearedMotor();
            if (!isGearedMotor)
            {
                return string.Empty;
            }

            var isDirectCouplingwithAdapter = GetGearboxCoupling() == GearboxCoupling.DirectCoupling;
            if (!isDirectCouplingwithAdapter)
            {
                return string.Empty;
            }

            var adapterGearedArticles = GetArticlesFromAdapterGearedContainer();
            return adapterGearedArticles.FirstOrDefault(a => a.Type == ArticleType.Normal)?.OrderNumber ?? string.Empty;
        }

        /// <summary>
        /// Also applies to Axis4 drive systems that are not geared motors. With DirectCoupling the
        /// first Normal article is taken from "AdapterGearbox", otherwise from "Motor". For a
        /// geared motor with DirectCoupling, this method and GetAdapterFullOrderNoFromArticle
        /// therefore both return the order number of that same article.
        /// </summary>
        private string GetGearboxFullOrderNoFromArticle()
        {
            var isGearedMotor = IsGearedMotor();
            // The group is passed with an as cast, so a group that is not an
            // IReadOnlyExtensibleGroup arrives as null.
            var isAxis4DriveSystem = PortfolioSelectionConsequences.IsAxis4DriveSystem(
                ReadOnlyMotor.GetGroup() as IReadOnlyExtensibleGroup);
            if (!isGearedMotor && !isAxis4DriveSystem)
            {
                return string.Empty;
            }

            ArticleWithQuantity firstGearboxArticle;
            var isDirectCouplingwithAdapter = GetGearboxCoupling() == GearboxCoupling.DirectCoupling;
            if (isDirectCouplingwithAdapter)
            {
                firstGearboxArticle = GetArticlesFromAdapterGearedContainer()
                    .FirstOrDefault(a => a.Type == ArticleType.Normal);
            }
            else
            {
                firstGearboxArticle = GetArticlesFromMotorContainer()
                    .FirstOrDefault(a => a.Type == ArticleType.Normal);
            }

            return firstGearboxArticle?.OrderNumber ?? string.Empty;
        }

        /// <summary>
        /// Unlike GetSelectedBaseTypeDataId, the linear variant needs only the raw order number and
        /// ignores the connection, short options and gearbox articles.
        /// </summary>
        public LinearMotorProductDataId GetSelectedLinearBaseTypeDataId()
        {
            string selectedBaseTypeOrderNumber = GetSelectedBaseTypeOrderNumberRaw();

            if (string.IsNullOrEmpty(selectedBaseTypeOrderNumber))
            {
                return null;
            }

            return new LinearMotorProductDataId(selectedBaseTypeOrderNumber);
        }

        /// <summary>
        /// Delegates to a different persistence call than GetSelectedBaseTypeOrderNumberRaw. The id
        /// builders use the raw form, while GetOrderNumbersForConfiguration uses this one.
        /// </summary>
        public string GetSelectedBaseTypeOrderNumber()
        {
            return ReadOnlyMotorPersistence.GetSelectedBaseTypeOrderNumber(SizerMotor);
        }

        public string GetSelectedBaseTypeOrderNumberRaw()
        {
            return ReadOnlyMotorPersistence.GetSelectedBaseTypeOrderNumberRaw(SizerMotor);
        }

        public string GetSelectedBaseTypeProductFamily()
        {
            return ReadOnlyMotorPersistence.GetSelectedBaseTypeProductFamily(SizerMotor);
        }

        public IEnumerable<ArticleWithQuantity> GetArticlesFromConverterContainer4DriveSystem()
        {
            return GetNonDqArticleWithQuantitiesFromContainer("Inverter");
        }

        public IEnumerable<ArticleWithQuantity> GetArticlesFromMotorContainer()
        {
            return GetNonDqArticleWithQuantitiesFromContainer("Motor");
        }

        public IEnumerable<ArticleWithQuantity> GetArticlesFromAdapterGearedContainer()
        {
            return GetNonDqArticleWithQuantitiesFromContainer("AdapterGearbox");
        }

        /// <summary>
        /// A missing container yields an empty list, so callers can enumerate the result without a
        /// null check. Otherwise the container's articles pass through RestoreNonDqArticlesOnly,
        /// are mapped to domain objects and are materialized with ToList, so repeated Any/Where
        /// calls by callers do not rerun the query.
        /// </summary>
        private IReadOnlyList<ArticleWithQuantity> GetNonDqArticleWithQuantitiesFromContainer(string containerName)
        {
            var articleContainer = ReadOnlyArticleObjectManager.GetArticleContainerOfType(SizerMotor, containerName);
            if (articleContainer == null)
            {
                return new List<ArticleWithQuantity>();
            }

            var sizerArticles = ReadOnlyArticleObjectManager.GetArticlesFromContainer(articleContainer);
            var persistedArticles = ReadOnlyArticlePersistence.RestoreNonDqArticlesOnly(sizerArticles);

            return persistedArticles
                .Select(x => x.ToDomain())
                .ToList();
        }

        public ProductFilterSettings GetProductFilterSettings()
        {
            return ReadOnlyFilterPersistence.RestoreFilters(SizerMotor).ToDomain();
        }

        /// <summary>
        /// Unlike the ValidationResult getters, a missing key gives ValidationState.Undefined
        /// rather than null; a stored int is cast directly.
        /// </summary>
        public ValidationState GetValidateMotorValidationState()
        {
            return Storage.TryGetValue(ReadOnlyMotor, "ValMotor_VS",
                out int validationState) ? (ValidationState)validationState : ValidationState.Undefined;
        }

        public ValidationState GetValidateDriveSystemValidationState()
        {
            return Storage.TryGetValue(ReadOnlyMotor, "ValDriveSystem_VS",
                out int validationState) ? (ValidationState)validationState : ValidationState.Undefined;
        }

        public MotorCurrentsForLoads GetCurrents4FrequencyConverterValidation()
        {
            return GetMotorCurrentsForLoads();
        }

        public bool IsDriveTrain()
        {
            return DriveTrainNetworkHelper.IsDriveTrainConfigured(ReadOnlyMotor);
        }

        /// <summary>
        /// Returns the Id of the first connected network whose type is DriveTrain, or null when
        /// none is connected.
        /// </summary>
        public string DriveTrainId()
        {
            return ((IReadOnlyNetworkConnectable)ReadOnlyMotor).GetConnectedNetworks(false)
                .FirstOrDefault(x => x.Type == NetworkType.DriveTrain)?.Id;
        }

        public bool IsGearedMotor()
        {
            return ReadOnlyMotorPersistence.IsGearedMotor(SizerMotor);
        }

        public MountingPositions GetMountingPosition()
        {
            return MotorEnumPersistenceMapper.ToDomain(ReadOnlyMotorPersistence.GetMountingPosition(SizerMotor));
        }

        public OutputSide GetOutputSide()
        {
            return MotorEnumPersistenceMapper.ToDomain(ReadOnlyMotorPersistence.GetOutputSide(SizerMotor));
        }

        /// <summary>
        /// Null when no pole/speed/frequency selection is stored; otherwise the frequency is
        /// derived from the selection by GetMotorFrequencySelection.
        /// </summary>
        public int? GetMotorFrequency()
        {
            PoleSpeedFrequencySelection? poleSpeedFrequencySelection = GetPoleSpeedFrequencySelection();
            if (!poleSpeedFrequencySelection.HasValue)
            {
                return null;
            }

            return poleSpeedFrequencySelection.Value.GetMotorFrequencySelection();
        }

        public MotorSolution GetMotorSolution()
        {
            return ReadOnlyMotorPersistence.GetMotorSolution(SizerMotor);
        }

        public OptimizedFor? GetOptimizedFor()
        {
            return MotorEnumPersistenceMapper.ToDomain(ReadOnlyMotorPersistence.GetOptimizedFor(SizerMotor));
        }

        /// <summary>
        /// Returns null when the "Motor" container holds no articles. Otherwise it returns the
        /// first Normal article's order number, the Option articles and the non-raw selected
        /// base-type order number.
        /// </summary>
        public IOrderNumbers GetOrderNumbersForConfiguration()
        {
            var (hasArticles, orderNumber, options) = GetOrderNumberInformationFromContainer("Motor");
            if (hasArticles)
            {
                string selectedBaseTypeOrderNumber = GetSelectedBaseTypeOrderNumber();
                return new OrderNumbers(orderNumber, options, selectedBaseTypeOrderNumber);
            }

            return null;
        }

        /// <summary>
        /// Option articles become OrderNumberWithQuantity entries, with null for the first two
        /// constructor arguments and each article's order number and quantity kept. The main order
        /// number is taken from the first Normal article, and HasArticles counts articles of any
        /// type.
        /// </summary>
        private (bool HasArticles, string OrderNumber, List<IOrderNumberWithQuantity> Options) GetOrderNumberInformationFromContainer(string containerName)
        {
            IReadOnlyList<ArticleWithQuantity> articles = GetNonDqArticleWithQuantitiesFromContainer(containerName);
            var options = new List<IOrderNumberWithQuantity>();
            if (articles.Any(product => product.Type == ArticleType.Option))
            {
                foreach (ArticleWithQuantity option in articles.Where(product => product.Type == ArticleType.Option))
                {
                    options.Add(new OrderNumberWithQuantity(null, null, option.OrderNumber, option.Quantity));
                }
            }

            bool hasArticles = articles.Any();
            string orderNumber = hasArticles
                ? articles.FirstOrDefault(product => product.Type == ArticleType.Normal).OrderNumber
                : string.Empty;
            return (hasArticles, orderNumber, options);
        }

        public IOrderNumbers GetDriveSystemMotorOrderNumbers()
        {
            return GetOrderNumbersForConfiguration();
        }

        /// <summary>
        /// With inverter articles present, the container's Normal order number is used only when
        /// the product's inverter mounting is WallMounted; any other mounting uses the passed base
        /// type. For example, WallMounted with container article X gives OrderNumbers(X, options,
        /// base). With no articles, the base type fills both order-number slots and the options
        /// list is empty.
        /// </summary>
        public IOrderNumbers GetDriveSystemInverterOrderNumbers(string baseTypeOrderNumber)
        {
            var (hasArticles, orderNumber, options) = GetOrderNumberInformationFromContainer("Inverter");
            if (hasArticles)
            {
                return new OrderNumbers(
                    GetInverterMountingOfProduct() == InverterMounting.WallMounted ? orderNumber : baseTypeOrderNumber,
                    options, baseTypeOrderNumber);
            }

            return new OrderNumbers(baseTypeOrderNumber, new List<IOrderNumberWithQuantity>(), baseTypeOrderNumber);
        }

        /// <summary>
        /// Returns null when the "AdapterGearbox" container is empty, and an empty base-type order
        /// number otherwise, since the gearbox has no separate base type here.
        /// </summary>
        public IOrderNumbers GetGearBoxOrderNumbers()
        {
            var (hasArticles, orderNumber, options) = GetOrderNumberInformationFromContainer("AdapterGearbox");
            if (hasArticles)
            {
                return new OrderNumbers(orderNumber, options, string.Empty);
            }

            return null;
        }

        /// <summary>
        /// The motor and gearbox parts can be null, as described for their getters, while the
        /// inverter part is always an OrderNumbers instance.
        /// </summary>
        public AllMotorOrderNumbers GetAllMotorOrderNumbers(string inverterBaseType)
        {
            return new AllMotorOrderNumbers(GetOrderNumbersForConfiguration(), GetGearBoxOrderNumbers(),
                GetDriveSystemInverterOrderNumbers(inverterBaseType));
        }

        /// <summary>
        /// Returns an empty string when no gearbox article order number exists. Otherwise it looks
        /// up general gearbox data by that order number and the required lubricant. A null
        /// DbAdapterForMotors or a missing lookup result passes nulls into OrderNumberOperations,
        /// which then rebuilds the order number with its split short options.
        /// </summary>
        public string RestoreGearboxOrderNoRawFromDb()
        {
            string gearboxOrderNumber = GetGearboxFullOrderNoFromArticle();
            if (string.IsNullOrEmpty(gearboxOrderNumber))
            {
                return string.Empty;
            }

            GearBoxGeneralData gearBoxGeneralData =
                DbAdapterForMotors?.GetGearBoxGeneralData(gearboxOrderNumber, GetRequiredGearLubricant());
            return new OrderNumberOperations(gearBoxGeneralData?.OrderNumber,
                    OrderNumberOperations.SplitShortOptions(gearBoxGeneralData?.ShortOptions))
                .GetOrderNumberWithShortOptionsAsString();
        }

        public GearboxType? GetGearboxType()
        {
            return MotorEnumPersistenceMapper.ToDomain(ReadOnlyMotorPersistence.GetGearboxType(SizerMotor));
        }

        public GearboxCoupling? GetGearboxCoupling()
        {
            return ReadOnlyMotorPersistence.GetGearboxCoupling(SizerMotor);
        }

        public bool GetDesignAccordingToVDI()
        {
            return ReadOnlyMotorPersistence.GetDesignAccordingToVDI(SizerMotor);
        }

        public int GetDailyOperatingTime()
        {
            return ReadOnlyMotorPersistence.GetDailyOperatingTime(SizerMotor);
        }

        public bool GetOperatingFrequencyOverride()
        {
            return ReadOnlyMotorPersistence.GetOperatingFrequencyOverride(SizerMotor);
        }

        public bool GetServiceFactorOverride()
        {
            return ReadOnlyMotorPersistence.GetServiceFactorOverride(SizerMotor);
        }

        public SZDouble? GetOperatingFrequencyValue()
        {
            return ReadOnlyMotorPersistence.GetOperatingFrequencyValue(SizerMotor);
        }

        public SZDouble? GetRequiredServiceFactor()
        {
            return ReadOnlyMotorPersistence.GetRequiredServiceFactor(SizerMotor);
        }

        public SortingCriteria GetBaseTypeListSortingCriteria()
        {
            return MotorEnumPersistenceMapper.ToDomain(ReadOnlyMotorPersistence.GetBaseTypeListSortingCriteria(SizerMotor));
        }

        public LoadFactorsForSimpleSelection GetLoadFactorsForSimpleSelection()
        {
            return LoadFactorsPersistenceMapper.ToDomain(ReadOnlyMotorPersistence.GetLoadFactorsForSimpleSelection(SizerMotor));
        }

        /// <summary>
        /// Each persisted value is mapped to its domain enum and collected into a new list on every
        /// call.
        /// </summary>
        public IReadOnlyList<InertiaClass> GetInertiaClasses()
        {
            return ReadOnlyMotorPersistence.GetInertiaClasses(SizerMotor)
                .Select(x => MotorEnumPersistenceMapper.ToDomain(x))
                .ToList();
        }

        public IReadOnlyList<RatedSpeed> GetRatedSpeeds()
        {
            return ReadOnlyMotorPersistence.GetRatedSpeeds(SizerMotor)
                .Select(x => MotorEnumPersistenceMapper.ToDomain(x))
                .ToList();
        }

        public IReadOnlyList<CoolingMethod> GetCoolingMethods()
        {
            return ReadOnlyMotorPersistence.GetCoolingMethods(SizerMotor)
                .Select(x => MotorEnumPersistenceMapper.ToDomain(x))
                .ToList();
        }

        #endregion
    }
}
