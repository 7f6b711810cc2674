/*
 * Builds converter data objects for an axis of the project, using the frequency-converter classes
 * (FCData, FCDataForMotor) when the axis drive type is single-axis and the motor-module classes
 * (MMData, MMDataForMotor) otherwise. Each entry point looks up the axis and resolves an order
 * number and a selected series id. It then passes the injected database adapters, the configurator
 * and a newly obtained config input builder to the chosen constructor. The interface-specific
 * getters reuse GetConverterData and narrow its result with an as cast, so they give null when the
 * axis is missing or the built object lacks that interface. DC link queries gather the per-axis
 * results into a dictionary keyed by axis id.
 */
#nullable disable
using Shared.Cable.Infrastructure.Factories.Interfaces;
using Shared.CE.Infrastructure.Interfaces;
using Shared.CE.DomainServices.Interfaces;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.RampUp;
using Shared.Common.DomainServices.Interfaces.Database;
using Siemens.Sizer.ConfigurationEngineInterface;
using Shared.Common.Infrastructure.Globalization;
using Shared.Converter.ApplicationServices.FrequencyConverter.SS_GetFreqConvDetails;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainServices.Interfaces.FrequencyConverter;
using Shared.Converter.DomainServices.FrequencyConverter.IConverterDomainServicesImplementation;
using Shared.Converter.DomainServices.Interfaces.Common;
using Shared.Converter.DomainModel.Common.Enums;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.Converter.Infrastructure.Adapter.Interfaces.Common;
using Shared.Converter.DomainModel.FrequencyConverter;
using Shared.Converter.Infrastructure.Adapter.Interfaces.FrequencyConverter;
using Shared.Converter.DomainServices.Interfaces.Internal;
using Shared.Converter.Infrastructure.Adapter.Interfaces.MotorModule;
using IConfigInputBuilderFactory = Shared.Converter.Infrastructure.Factories.Interfaces.IConfigInputBuilderFactory;
using Shared.Converter.DomainModel.MotorModule;
using Shared.Converter.DomainServices.MotorModule.IConverterDomainServicesImplementation;
using Shared.Converter.DomainServices.Interfaces.MotorModule;
using Shared.DCLink.DomainServices.Interfaces;
using Shared.DCLink.Infrastructure.Factories.Interfaces;
using Shared.DCLink.DomainServices.Interfaces.Database;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Axis.Infrastructure.Factories;
using Shared.Axis.DomainServices.Interfaces;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Shared.Motor.DomainServices.Interfaces;
using Shared.DQ.Infrastructure.Factories.Interfaces;
using Siemens.Sizer.Significance;

namespace Desktop.Converter.Infrastructure.Factories.Common
{
    /// <summary>
    /// ForMotor (freqConv/MM) / ForController (FreqConv/MM) / ForPowerCables (only FreqConv) / ForDcLink (only FreqConv)
    /// </summary>
    public partial class ConverterDataFactory : IConverterDataFactory,
        IConverterForDcLinkFactory,
        IConverterForAxisFactory,
        IConverterDataProviderFactory,
        IConverterForControlUnitFactory
    {
        /// <summary>
        /// Every axis and DC link lookup goes through this project; like the other dependencies it
        /// is get-only, set once in the constructor and visible to derived factories.
        /// </summary>
        protected IReadOnlyProject Project { get; }

        /// <summary>
        /// The factory itself never calls these adapters or the configurator. It hands them
        /// straight into each FCData/MMData it builds: frequency-converter data gets the FreqConv
        /// adapter, motor-module data gets the MotorModules adapter, and both get the DC link
        /// adapter and the portfolio queries.
        /// </summary>
        protected IDBAdapterForFreqConv DbAdapterForFreqConv { get; }
        protected IDBAdapterForDcLink DbAdapterForDcLink { get; }
        protected IDBAdapterForPortfolioSelection PortfolioSelectionQueries { get; }
        protected IDBAdapterForMotorModules DbAdapterForMotorModules { get; }
        protected IConfigurator Configurator { get; }
        /// <summary>
        /// Supplies a new config input builder for each data object built, a frequency-converter
        /// builder or a motor-module builder depending on the branch.
        /// </summary>
        protected IConfigInputBuilderFactory ConfigInputBuilderFactory { get; }
        protected ISizerGlobalization Globalization { get; }
        /// <summary>
        /// Used only on the ForMotor and current-converter paths; the plain FCData/MMData paths
        /// read portfolio settings from the axis instead.
        /// </summary>
        protected IPortfolioSelectionSettingsProviderFactory PortfolioSelectionSettingsProviderFactory { get; }

        /// <summary>
        /// Stores each dependency as given, with no null checks.
        /// </summary>
        public ConverterDataFactory(
            IDBAdapterForFreqConv dBAdapterForFreqConv,
            IDBAdapterForMotorModules dBAdapterForMotorModules,
            IDBAdapterForPortfolioSelection portfolioSelectionQueries,
            IDBAdapterForDcLink dbAdapterForDcLink,
            IConfigurator configurator,
            IConfigInputBuilderFactory configInputBuilderFactory,
            ISizerGlobalization globalization, 
            IPortfolioSelectionSettingsProviderFactory portfolioSelectionSettingsProviderFactory,
            IReadOnlyProject project)
        {
            DbAdapterForDcLink = dbAdapterForDcLink;
            DbAdapterForFreqConv = dBAdapterForFreqConv;
            PortfolioSelectionQueries = portfolioSelectionQueries;
            DbAdapterForMotorModules = dBAdapterForMotorModules;
            Configurator = configurator;
            ConfigInputBuilderFactory = configInputBuilderFactory;
            Globalization = globalization;
            PortfolioSelectionSettingsProviderFactory = portfolioSelectionSettingsProviderFactory;
            Project = project;
        }

        /// <summary>
        /// Motor-facing provider: delegates with no order number, so the primary configuration
        /// order number stored on the axis's converter or motor module is used.
        /// </summary>
        public IConverterDataProvider GetConverterDataProvider(string axisId)
        {
            return GetConverterDataForMotor(axisId);
        }

        public Dictionary<string, IConverterDataForDclink> GetConverterDataConnectedToDcLink(string dcLinkId)
        {
            // An unknown DC link id gives null here, and the fallback to an empty array turns that
            // into an empty dictionary rather than an exception.
            var dcLink = Project.GetDCLinkById(dcLinkId);
            var axes = dcLink?.GetAssignedAxes() ?? Array.Empty<string>();
            return GetConverterDataForDcLink(Project, axes);
        }

        public Dictionary<string, IConverterDataForDclink> GetConverterDataUnderProject()
        {
            // Covers every axis in the project whether or not it is assigned to a DC link; a
            // repeated id would make Add throw in the helper.
            var axes = Project.GetAxes().Select(x => x.Id);
            return GetConverterDataForDcLink(Project, axes);
        }

        public IConverterDataForAxis GetConverterDataForAxis(string axisId)
        {
            // The as cast returns null both for a missing axis and for a data object that does not
            // implement IConverterDataForAxis.
            return GetConverterData(axisId) as IConverterDataForAxis;
        }

        public IControlModeProviderForAxis GetControlModeProvider(string axisId)
        {
            return GetConverterData(axisId) as IControlModeProviderForAxis;
        }

        public IConverterDataForDclink GetConverterDataForDcLink(string axisId)
        {
            var readOnlyAxis = Project.GetAxis(axisId);

            if (readOnlyAxis == null)
            {
                return null;
            }

            // For a single-axis drive the axis's selected base-type order number overrides the
            // primary configuration order number inside GetFCData; for motor modules no order
            // number is passed, so GetMMData falls back to the primary one.
            if (readOnlyAxis.GetPortfolioSettings().GetAxisDriveType().IsSingleAxis())
            {
                // Null when the axis has no frequency converter; GetFCData's fallback then also
                // reads from a missing converter and ends with a null order number.
                var orderNumberForConfiguration = readOnlyAxis.GetFrequencyConverter()?.GetSelectedBaseTypeOrderNumber();

                return GetConverterData(axisId, orderNumberForConfiguration) as IConverterDataForDclink;
            }
            else
            {
                return GetConverterData(axisId) as IConverterDataForDclink;
            }
        }

        /// <summary>
        /// Central builder behind most getters: a non-null userSelectedOrderNumber takes precedence
        /// over the order number stored on the axis's converter or motor module.
        /// </summary>
        public IConverterData GetConverterData(string axisId, string userSelectedOrderNumber = null)
        {
            var readOnlyAxis = Project.GetAxis(axisId);

            if (readOnlyAxis == null)
            {
                return null;
            }

            // The same possibly-null series id feeds both branches and reaches the data object
            // unchanged.
            int? selectedConverterId = readOnlyAxis.GetSelectedFreqConvSeriesId();

            // Branch rule shared by every builder here: IsSingleAxis picks the frequency-converter
            // classes, anything else the motor-module classes.
            if (readOnlyAxis.GetPortfolioSettings().GetAxisDriveType().IsSingleAxis())
            {
                var converterData = GetFCData(readOnlyAxis, selectedConverterId, userSelectedOrderNumber);
                return converterData;
            }
            else
            {
                var converterData =  GetMMData(readOnlyAxis, selectedConverterId, userSelectedOrderNumber);
                return converterData;
            }
        }

        public IConverterDataChecker GetConverterDataChecker(string axisId)
        {
            return GetConverterData(axisId) as IConverterDataChecker;
        }

        public IConverterDataProvider CreateForRampUpCurrentConverter(string axisId, RampUpConverterInputData converterInputData)
        {
            // Unlike the other entry points, this one tolerates a null Project and returns null; a
            // null input also returns null before any branching.
            var readOnlyAxis = Project?.GetAxis(axisId);

            if (readOnlyAxis == null || converterInputData == null)
            {
                return null;
            }

            if (readOnlyAxis.GetPortfolioSettings().GetAxisDriveType().IsSingleAxis())
            {

                // The four fields that the constructor call below unwraps with .Value or an enum
                // cast are checked first, so a missing one throws ArgumentNullException instead of
                // InvalidOperationException.
                ArgumentNullException.ThrowIfNull(converterInputData.CoolingMethod);
                ArgumentNullException.ThrowIfNull(converterInputData.IpProtection);
                ArgumentNullException.ThrowIfNull(converterInputData.MainPhases);
                ArgumentNullException.ThrowIfNull(converterInputData.ReferenceVoltage);

                // The product id comes directly from the ramp-up input, so the data describes that
                // converter rather than the one currently stored on the axis.
                var productId = new FreqConvProductId(converterInputData.OrderNumber, converterInputData.ConverterSeriesId, string.Empty, converterInputData.ShortOptions, (CoolingMethod) converterInputData.CoolingMethod, converterInputData.IpProtection.Value, converterInputData.MainPhases.Value, converterInputData.MainsFrequency, converterInputData.ReferenceVoltage.Value);
                return GetFCDataForCurrentConverter(readOnlyAxis, productId);
            }
            else
            {
                // Motor modules need only the order number and the series id from the input; the
                // remaining input fields are unused on this branch.
                return GetMMDataForCurrentConverter(readOnlyAxis, converterInputData.OrderNumber, converterInputData.ConverterSeriesId);
            }
        }

        public IConverterDataForControlUnit GetConverterDataForControlUnit(string axisId)
        {
            return GetConverterData(axisId) as IConverterDataForControlUnit;
        }

        /// <summary>
        /// Same lookup and branch as GetConverterData, but builds the ForMotor variants, whose
        /// portfolio settings come from a provider rather than from the axis.
        /// </summary>
        private IConverterDataProvider GetConverterDataForMotor(string axisId, string userSelectedOrderNumber = null)
        {
            var readOnlyAxis = Project.GetAxis(axisId);

            if (readOnlyAxis == null)
            {
                return null;
            }

            int? selectedConverterId = readOnlyAxis.GetSelectedFreqConvSeriesId();

            if (readOnlyAxis.GetPortfolioSettings().GetAxisDriveType().IsSingleAxis())
            {
                return GetFCDataForMotor(readOnlyAxis, selectedConverterId, userSelectedOrderNumber);
            }
            else
            {
                return GetMMDataForMotor(readOnlyAxis, selectedConverterId, userSelectedOrderNumber);
            }
        }


        private FCData GetFCData(IReadOnlyAxis readOnlyAxis, int? selectedConverterId, string userSelectedOrderNumber)
        {
            // The selected product id becomes the current product; it and the derived order number
            // are both null when the axis has no frequency converter.
            var frequencyConverter = readOnlyAxis.GetFrequencyConverter();
            var readOnlyFrequencyConverter = frequencyConverter?.GetSelectedProductId();

            // Precedence example: a caller passing an order number gets that number; with null,
            // the converter's primary configuration order number is used; with no converter or no
            // order numbers, the result is null.
            var orderNumberForConfiguration = userSelectedOrderNumber ?? frequencyConverter?.GetOrderNumbersForConfiguration()?.PrimaryOrderNumber;

            var configInputBuilder = ConfigInputBuilderFactory.GetFreqConvInputBuilder(readOnlyAxis.Id, null, Globalization.GetCurrentCulture());

            // Reads a settings object from the axis. GetFCDataForMotor instead gets a provider
            // from PortfolioSelectionSettingsProviderFactory; apart from the class built, that is
            // the only difference between the two.
            var portfolioSelectionSettings = readOnlyAxis.GetPortfolioSettings().GetFrequencyConverterPortfolioSelectionSettings();

            return new FCData(DbAdapterForFreqConv, PortfolioSelectionQueries, DbAdapterForDcLink, Configurator, configInputBuilder, orderNumberForConfiguration, readOnlyFrequencyConverter, portfolioSelectionSettings,
                selectedConverterId, readOnlyAxis.GetSelectedControlMode());
        }

        private FCDataForMotor GetFCDataForMotor(IReadOnlyAxis readOnlyAxis, int? selectedConverterId, string userSelectedOrderNumber)
        {
            var frequencyConverter = readOnlyAxis.GetFrequencyConverter();
            var readOnlyFrequencyConverter = frequencyConverter?.GetSelectedProductId();

            var orderNumberForConfiguration = userSelectedOrderNumber ?? frequencyConverter?.GetOrderNumbersForConfiguration()?.PrimaryOrderNumber;

            var configInputBuilder = ConfigInputBuilderFactory.GetFreqConvInputBuilder(readOnlyAxis.Id, null, Globalization.GetCurrentCulture());

            var portfolioSelectionSettings = PortfolioSelectionSettingsProviderFactory.GetFreqConvPortfolioSelectionSettingsProvider(readOnlyAxis.Id);

            return new FCDataForMotor(DbAdapterForFreqConv, PortfolioSelectionQueries, DbAdapterForDcLink, Configurator, configInputBuilder, orderNumberForConfiguration, readOnlyFrequencyConverter, portfolioSelectionSettings, 
                selectedConverterId, readOnlyAxis.GetSelectedControlMode());
        }

        private FCDataForMotor GetFCDataForCurrentConverter(IReadOnlyAxis readOnlyAxis, FreqConvProductId productId)
        {
            var portfolioSelectionSettings = PortfolioSelectionSettingsProviderFactory.GetFreqConvPortfolioSelectionSettingsProvider(readOnlyAxis.Id);

            var configInputBuilder = ConfigInputBuilderFactory.GetFreqConvInputBuilder(readOnlyAxis.Id, null, Globalization.GetCurrentCulture());

            // The product id's order number and series id replace the axis selection; the axis
            // supplies only its id and its selected control mode.
            return new FCDataForMotor(DbAdapterForFreqConv, PortfolioSelectionQueries, DbAdapterForDcLink, Configurator, configInputBuilder, productId.OrderNumber, productId, portfolioSelectionSettings, 
                productId.SeriesId, readOnlyAxis.GetSelectedControlMode());
        }

        private MMData GetMMData(IReadOnlyAxis readOnlyAxis, int? selectedConverterId, string userSelectedOrderNumber)
        {
            var motorModule = readOnlyAxis.GetMotorModule();

            // As for the frequency converter: the caller's order number wins over the primary
            // configuration order number of the assigned motor module.
            var orderNumberForConfiguration = userSelectedOrderNumber ?? motorModule?.GetOrderNumbersForConfiguration()?.PrimaryOrderNumber;

            var configInputBuilder = ConfigInputBuilderFactory.GetMotorModuleInputBuilder(readOnlyAxis.Id, null, Globalization.GetCurrentCulture());

            // Settings come straight from the axis, in contrast to the provider that
            // GetMMDataForMotor uses.
            var portfolioSelectionSettings = readOnlyAxis.GetPortfolioSettings().GetMotorModulePortfolioSelectionSettings();

            // CombiInfo.Empty is passed on every motor-module path in this class, and the CU
            // generation is read from the axis.
            return new MMData(DbAdapterForDcLink, DbAdapterForMotorModules, Configurator, configInputBuilder, orderNumberForConfiguration,
                readOnlyAxis.GetCuGeneration(), PortfolioSelectionQueries, portfolioSelectionSettings,
                selectedConverterId, readOnlyAxis.GetSelectedControlMode(), CombiInfo.Empty);
        }

        private MMDataForMotor GetMMDataForMotor(IReadOnlyAxis readOnlyAxis, int? selectedConverterId, string userSelectedOrderNumber)
        {
            var motorModule = readOnlyAxis.GetMotorModule();

            var orderNumberForConfiguration = userSelectedOrderNumber ?? motorModule?.GetOrderNumbersForConfiguration()?.PrimaryOrderNumber;

            var configInputBuilder = ConfigInputBuilderFactory.GetMotorModuleInputBuilder(readOnlyAxis.Id, null, Globalization.GetCurrentCulture());

            var portfolioSelectionSettings = PortfolioSelectionSettingsProviderFactory.GetMotorModulePortfolioSelectionSettingsProvider(readOnlyAxis.Id);

            return new MMDataForMotor(DbAdapterForDcLink, DbAdapterForMotorModules, Configurator, configInputBuilder, orderNumberForConfiguration,
                readOnlyAxis.GetCuGeneration(), PortfolioSelectionQueries, portfolioSelectionSettings,
                selectedConverterId, readOnlyAxis.GetSelectedControlMode(), CombiInfo.Empty);
        }

        /// <summary>
        /// The series id is a non-nullable int here, unlike the int? selection taken from the axis
        /// in the other motor-module builders.
        /// </summary>
        private MMDataForMotor GetMMDataForCurrentConverter(IReadOnlyAxis readOnlyAxis, string currentOrderNumber, int currentConverterSeriesId)
        {
            var portfolioSelectionSettings = PortfolioSelectionSettingsProviderFactory.GetMotorModulePortfolioSelectionSettingsProvider(readOnlyAxis.Id);

            var configInputBuilder = ConfigInputBuilderFactory.GetMotorModuleInputBuilder(readOnlyAxis.Id, null, Globalization.GetCurrentCulture());

            var mmDataMotor = new MMDataForMotor(DbAdapterForDcLink, DbAdapterForMotorModules, Configurator, configInputBuilder, currentOrderNumber,
                readOnlyAxis.GetCuGeneration(), PortfolioSelectionQueries, portfolioSelectionSettings,
                currentConverterSeriesId, readOnlyAxis.GetSelectedControlMode(), CombiInfo.Empty);

            return mmDataMotor;
        }

        private Dictionary<string, IConverterDataForDclink> GetConverterDataForDcLink(
            IReadOnlyProject readOnlyProject,
            IEnumerable<string> axesIds)
        {
            var dict = new Dictionary<string, IConverterDataForDclink>();

            // Each axis triggers its own project lookup and a new data object; nothing is cached
            // between entries.
            foreach (var axisId in axesIds)
            {
                var converterDataForDcLink = GetConverterDataForDcLink(axisId);
                // A value may be null for an unknown axis or for an object lacking
                // IConverterDataForDclink; a repeated axis id makes Add throw ArgumentException.
                dict.Add(axisId, converterDataForDcLink);
            }

            return dict;
        }
    }
}
