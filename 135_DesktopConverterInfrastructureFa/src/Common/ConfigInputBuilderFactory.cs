/*
 * Builds configuration input builders for the frequency converter or motor module of one axis in
 * the project. Each public method looks up the axis by id and returns null if it is unknown.
 * Otherwise it gathers context dictionaries and order numbers, creates a converter-specific
 * behaviour object and wraps it in a ConfigInputBuilder. Frequency converter builders combine
 * portfolio settings with propositions (default VPM flag, pulse frequency, custom braking
 * resistor); motor module builders use motor technology, certificates and the axis default VPM.
 * The start-configuration variants rebuild order numbers from articles already stored on the
 * converter, falling back to the base type's order number.
 */
namespace Desktop.Converter.Infrastructure.Factories.Common
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using Shared.Axis.Infrastructure.Adapter.Interfaces;
    using Shared.Common.DomainModel.Commons.Enums;
    using Shared.Common.DomainModel.Commons.GuardClauses;
    using Shared.Common.DomainServices.Commons.UpdateArticle;
    using Shared.Common.Infrastructure.Commons.ConfigContextMapper.Interfaces;
    using Shared.Converter.DomainServices.FrequencyConverter;
    using Shared.Converter.DomainServices.Interfaces.Database;
    using Shared.Converter.DomainServices.MotorModule;
    using Shared.Converter.Infrastructure.Adapter.Interfaces.Common;
    using Shared.Converter.Infrastructure.Adapter.Interfaces.FrequencyConverter;
    using Shared.Converter.Infrastructure.Adapter.Interfaces.MotorModule;
    using Shared.Converter.Infrastructure.Factories.Interfaces;
    using Shared.Project.Infrastructure.Adapter.Interfaces;
    using Siemens.Sizer.ConfigurationEngineInterface;
    using Siemens.Sizer.ConfigurationEngineInterface.Implementation;
    using Siemens.Sizer.Significance;
    using FreqConvBasetypeData = Shared.Converter.DomainModel.FrequencyConverter.FreqConvBasetypeData;
    using FreqConvProductDataId = Shared.Converter.DomainModel.FrequencyConverter.ProductData.FreqConvProductDataId;
    using MotorModuleBaseTypeData = Shared.Converter.DomainModel.MotorModule.MotorModuleBaseTypeData;

    /// <summary>
    ///     Represents a ConfigInputBuilderFactory
    /// </summary>
    public class ConfigInputBuilderFactory : IConfigInputBuilderFactory
    {
        /// <summary>
        /// Source of axes; every public method resolves its axisId here before building anything.
        /// </summary>
        private IReadOnlyProject Project { get; }

        /// <summary>
        /// Database adapter handed unchanged to every frequency converter behaviour this factory
        /// creates.
        /// </summary>
        private IDBAdapterForFreqConv DbAdapterForFreqConv { get; }

        /// <summary>
        /// Database adapter handed unchanged to every motor module behaviour this factory creates.
        /// </summary>
        private IDBAdapterForMotorModules DBAdapterForMotorModules { get; }

        /// <summary>
        /// Translates portfolio settings and motor technology into config context values keyed by
        /// ConfigContextList names.
        /// </summary>
        private IConfigContextMapper ConfigContextMapper { get; }

        /// <summary>
        /// Supplies the motor data for an axis id; queried once per built input builder.
        /// </summary>
        private IMotorDataForConverterConfigFactory MotorDataForConverterConfigFactory { get; }

        /// <summary>
        ///     Initializes a new instance of the <see cref="ConfigInputBuilderFactory" /> class.
        /// </summary>
        public ConfigInputBuilderFactory(IReadOnlyProject project, IDBAdapterForFreqConv freqConvDb, IDBAdapterForMotorModules motorModulesDb, IMotorDataForConverterConfigFactory motorDataForConverterConfigFactory, IConfigContextMapper configContextMapper)
        {
            // Dependencies are stored as given; the Precondition checks run only on method
            // arguments.
            this.Project = project;
            this.DbAdapterForFreqConv = freqConvDb;
            this.DBAdapterForMotorModules = motorModulesDb;
            this.ConfigContextMapper = configContextMapper;
            this.MotorDataForConverterConfigFactory = motorDataForConverterConfigFactory;
        }

        /// <summary>
        ///     Gets the FreqConv input builder.
        /// </summary>
        public IConfigInputBuilder GetFreqConvInputBuilder(string axisId, IConfigInputFromController input, CultureInfo cultureInfo)
        {
            // Only axisId and cultureInfo are checked; input is passed through to the behaviour as
            // received.
            Precondition.IsNotNull(axisId);
            Precondition.IsNotNull(cultureInfo);

            // An unknown axis id yields null instead of an exception, so callers must handle a
            // null builder.
            var axisWithConverter = this.Project.GetAxis(axisId);
            if (axisWithConverter == null)
            {
                return null;
            }

            // No DC link voltage is passed, so the default VPM choice uses the converter's own
            // maximum DC link voltage.
            var (configContext, propositionsForConfigContext) = this.CollectConfigContextValuesForFreqConv(axisWithConverter);

            // If the axis has no converter or its selected id is not a FreqConvProductDataId, the
            // id argument is null despite the null-forgiving operator; missing order numbers
            // become an empty OrderNumbers(null, null, null).
            var inputBuilderBehaviour = new FreqConvConfigInputBuilderBehaviour(this.DbAdapterForFreqConv, (axisWithConverter.GetFrequencyConverter()?.GetSelectedBaseTypeDataId() as FreqConvProductDataId)!, axisWithConverter.GetFrequencyConverter()?.GetOrderNumbersForConfiguration() ?? new OrderNumbers(null, null, null), input, this.MotorDataForConverterConfigFactory.GetMotorDataForConverterConfig(axisWithConverter.Id), configContext, propositionsForConfigContext, cultureInfo);

            return new ConfigInputBuilder(inputBuilderBehaviour);
        }

        /// <summary>
        ///     Gets the FreqConv input builder.
        /// </summary>
        public IConfigInputBuilder GetFreqConvInputBuilder(string axisId, IOrderNumbers orderNumbers, IConfigInputFromController input, CultureInfo cultureInfo)
        {
            // Same as the overload above except that order numbers come from the caller instead of
            // the converter.
            Precondition.IsNotNull(axisId);
            Precondition.IsNotNull(cultureInfo);

            var axisWithConverter = this.Project.GetAxis(axisId);
            if (axisWithConverter == null)
            {
                return null;
            }

            var (configContext, propositionsForConfigContext) = this.CollectConfigContextValuesForFreqConv(axisWithConverter);

            // The supplied orderNumbers replace the converter's stored ones; the selected base
            // type id still comes from the converter.
            var inputBuilderBehaviour = new FreqConvConfigInputBuilderBehaviour(this.DbAdapterForFreqConv, (axisWithConverter.GetFrequencyConverter()?.GetSelectedBaseTypeDataId() as FreqConvProductDataId)!, orderNumbers, input, this.MotorDataForConverterConfigFactory.GetMotorDataForConverterConfig(axisWithConverter.Id), configContext, propositionsForConfigContext, cultureInfo);

            return new ConfigInputBuilder(inputBuilderBehaviour);
        }

        /// <summary>
        ///     Gets the FreqConv input builder for start configuration.
        /// </summary>
        public IConfigInputBuilder GetFreqConvInputBuilder4StartConfig(string axisId, IConfigInputFromController input, FreqConvBasetypeData baseTypeData, CultureInfo cultureInfo)
        {
            // Start-configuration variant: the base type chosen by the caller, not the converter's
            // current selection, drives the data id and the DC link voltage.
            Precondition.IsNotNull(axisId);
            Precondition.IsNotNull(cultureInfo);

            var axisWithConverter = this.Project.GetAxis(axisId);
            if (axisWithConverter == null)
            {
                return null;
            }

            // The base type's MaxDcLinkVoltage overrides the converter's for the default VPM flag;
            // when baseTypeData is null the converter's value is used.
            var (configContext, propositionsForConfigContext) = this.CollectConfigContextValuesForFreqConv(axisWithConverter, baseTypeData?.MaxDcLinkVoltage);

            var freqConv = axisWithConverter.GetFrequencyConverter();

            // Reuses articles already on the converter so a restarted configuration keeps its
            // previous primary product and optional parts.
            var (productsForConfigContext, optionalPartOrderNumberWithQuantities) = this.GetPreviousProductOrderNumbers(freqConv);

            // Example: stored primary product A and base type B give OrderNumbers(A, parts, B);
            // with no primary product they give (B, parts, B). The third argument is always the
            // base type's order number.
            var orderNumbers = new OrderNumbers(productsForConfigContext ?? baseTypeData?.OrderNumber, optionalPartOrderNumberWithQuantities, baseTypeData?.OrderNumber);

            // Data id is taken from baseTypeData, so a null baseTypeData passes a null id to the
            // behaviour.
            var inputBuilderBehaviour = new FreqConvConfigInputBuilderBehaviour(this.DbAdapterForFreqConv, baseTypeData?.DataId!, orderNumbers, input, this.MotorDataForConverterConfigFactory.GetMotorDataForConverterConfig(axisWithConverter.Id), configContext, propositionsForConfigContext, cultureInfo);
            return new ConfigInputBuilder(inputBuilderBehaviour);
        }

        /// <summary>
        /// Builds a motor module input builder with order numbers taken from the axis's motor
        /// module.
        /// </summary>
        public IConfigInputBuilder GetMotorModuleInputBuilder(string axisId, IConfigInputFromController input, CultureInfo cultureInfo)
        {
            Precondition.IsNotNull(axisId);
            Precondition.IsNotNull(cultureInfo);

            var axisWithConverter = this.Project.GetAxis(axisId);
            if (axisWithConverter == null)
            {
                return null;
            }

            // Without a motor module the behaviour receives an empty OrderNumbers(null, null,
            // null).
            var orderNumbers = axisWithConverter.GetMotorModule()?.GetOrderNumbersForConfiguration() ?? new OrderNumbers(null, null, null);

            var configContext = this.CollectConfigContextValuesForMomo(axisWithConverter);

            // Unlike the frequency converter path, the whole default VPM object is passed on
            // rather than reduced to one boolean proposition.
            var defaultVpm = axisWithConverter.GetDefaultVPM();

            var inputBuilderBehaviour = new MotorModuleConfigInputBuilderBehaviour(this.DBAdapterForMotorModules, orderNumbers, input, this.MotorDataForConverterConfigFactory.GetMotorDataForConverterConfig(axisWithConverter.Id), configContext, defaultVpm, cultureInfo);

            return new ConfigInputBuilder(inputBuilderBehaviour);
        }

        /// <summary>
        /// Same as the overload above except that order numbers come from the caller and the motor
        /// module's stored ones are ignored.
        /// </summary>
        public IConfigInputBuilder GetMotorModuleInputBuilder(string axisId, IOrderNumbers orderNumbers, IConfigInputFromController input, CultureInfo cultureInfo)
        {
            Precondition.IsNotNull(axisId);
            Precondition.IsNotNull(cultureInfo);

            var axisWithConverter = this.Project.GetAxis(axisId);
            if (axisWithConverter == null)
            {
                return null;
            }

            var configContext = this.CollectConfigContextValuesForMomo(axisWithConverter);

            var defaultVpm = axisWithConverter.GetDefaultVPM();

            var inputBuilderBehaviour = new MotorModuleConfigInputBuilderBehaviour(this.DBAdapterForMotorModules, orderNumbers, input, this.MotorDataForConverterConfigFactory.GetMotorDataForConverterConfig(axisWithConverter.Id), configContext, defaultVpm, cultureInfo);

            return new ConfigInputBuilder(inputBuilderBehaviour);
        }

        /// <summary>
        ///     Gets the MotorModule input builder for start configuration.
        /// </summary>
        public IConfigInputBuilder GetMotorModuleInputBuilder4StartConfig(string axisId, IConfigInputFromController input, MotorModuleBaseTypeData baseTypeData, CultureInfo cultureInfo)
        {
            // Start-configuration variant for motor modules, mirroring the frequency converter one
            // but without a DC link voltage override.
            Precondition.IsNotNull(axisId);
            Precondition.IsNotNull(cultureInfo);

            var axisWithConverter = this.Project.GetAxis(axisId);
            if (axisWithConverter == null)
            {
                return null;
            }

            var motorModule = axisWithConverter.GetMotorModule();
            var (productsForConfigContext, optionalPartOrderNumberWithQuantities) = this.GetPreviousProductOrderNumbers(motorModule);

            // Same fallback as for frequency converters: the stored primary product wins over the
            // base type order number for the first slot.
            var orderNumbers = new OrderNumbers(productsForConfigContext ?? baseTypeData?.OrderNumber, optionalPartOrderNumberWithQuantities, baseTypeData?.OrderNumber);

            var configContext = this.CollectConfigContextValuesForMomo(axisWithConverter);

            var defaultVpm = axisWithConverter.GetDefaultVPM();

            var inputBuilderBehaviour = new MotorModuleConfigInputBuilderBehaviour(this.DBAdapterForMotorModules, orderNumbers, input, this.MotorDataForConverterConfigFactory.GetMotorDataForConverterConfig(axisWithConverter.Id), configContext, defaultVpm, cultureInfo);
            return new ConfigInputBuilder(inputBuilderBehaviour);
        }

        /// <summary>
        /// Flattens the axis portfolio settings into one context dictionary; most values go through
        /// the mapper, while ambient conditions and the lowest supply voltage are stored raw.
        /// </summary>
        private Dictionary<string, object> CollectConfigContextValuesFromPortfolio(IReadOnlyAxis axis)
        {
            var ambientConditions = axis.GetPortfolioSettings().GetAmbientConditions4FrequencyConverter();

            var frequency = axis.GetPortfolioSettings().GetFrequency();
            var phases = axis.GetPortfolioSettings().GetMainsPhases();
            // Both voltages are turned into int before use; the standard voltage is combined with
            // phases and frequency into one supply system value.
            var portfolioVoltage = Convert.ToInt32(axis.GetPortfolioSettings().GetStandardVoltageOfSupplySystem().Value);
            var lowestSupplyVoltage = Convert.ToInt32(axis.GetPortfolioSettings().GetPermanentlyDivergentSupplyVoltage().Value);

            // A collection initializer calls Add, so two entries with the same ConfigContextList
            // key would throw ArgumentException.
            return new Dictionary<string, object>
            {
                { ConfigContextList.FieldbusInterface, this.ConfigContextMapper.GeneralInputsConfigContexts.FieldbusInterface(axis.GetPortfolioSettings().GetPortfolioFieldbus()) },
                { ConfigContextList.SafetyFunctions, this.ConfigContextMapper.GeneralInputsConfigContexts.SafetyFunctions(axis.GetPortfolioSettings().GetSafetyFunctions()) },
                { ConfigContextList.MotionControlRequirements, this.ConfigContextMapper.GeneralInputsConfigContexts.MotionControlRequirements(axis.GetPortfolioSettings().GetPortfolioMotionControl()) },
                { ConfigContextList.SpeedControlMode, this.ConfigContextMapper.GeneralInputsConfigContexts.SpeedControlMode(axis.GetPortfolioSettings().GetPortfolioSpeedControl()) },
                { ConfigContextList.InstallationAltituteFrequencyConverter, ambientConditions.InstallationAltitude },
                { ConfigContextList.AmbientTemperatureFrequencyConverter, ambientConditions.AmbientTemperature },
                { ConfigContextList.MinimalExplosionProtectionGas, this.ConfigContextMapper.GeneralInputsConfigContexts.MinimalExplosionProtectionGas(axis.GetPortfolioSettings().GetExplosionProtectionGas()) },
                { ConfigContextList.MinimalExplosionProtectionDust, this.ConfigContextMapper.GeneralInputsConfigContexts.MinimalExplosionProtectionDust(axis.GetPortfolioSettings().GetExplosionProtectionDust()) },
                { ConfigContextList.StandardSupplySystem, this.ConfigContextMapper.GeneralInputsConfigContexts.StandardSupplySystem(portfolioVoltage, phases, frequency) },
                { ConfigContextList.LowestSupplyVoltage, lowestSupplyVoltage },
                { ConfigContextList.Certificates, this.ConfigContextMapper.GeneralInputsConfigContexts.Certificates(axis.GetPortfolioSettings().GetProductCertificates()) },
                { ConfigContextList.RegenerativeMode, this.ConfigContextMapper.FreqConvConfigContexts.RegenerativeMode(axis.GetPortfolioSettings().GetPortfolioRegenerativeBrake()) },
                { ConfigContextList.GearboxMotorCoupling, this.ConfigContextMapper.GeneralInputsConfigContexts.GearboxMotorCoupling(axis.GetPortfolioSettings().GetGearBoxForPortfolio().Coupling) },
                { ConfigContextList.Installation, this.ConfigContextMapper.GeneralInputsConfigContexts.Installation(axis.GetPortfolioSettings().GetPortfolioInstallation(), axis.GetPortfolioSettings().GetPortfolioFcMounting(), axis.GetPortfolioSettings().GetAxisDriveType()) },
            };
        }

        /// <summary>
        /// Returns portfolio context and propositions separately because the behaviour takes them
        /// as two arguments.
        /// </summary>
        private (Dictionary<string, object> PortfolioConfigContext, Dictionary<string, object> PropositionsForConfigContext) CollectConfigContextValuesForFreqConv(IReadOnlyAxis axis, double? maxDcLinkVoltage = null)
        {
            var converter = axis.GetFrequencyConverter();
            var portfolioConfigContext = this.CollectConfigContextValuesFromPortfolio(axis);
            var propositionsForConfigContext = new Dictionary<string, object>();

            // The converter's voltage is only a fallback; an explicit argument is kept even when
            // the converter has a different value.
            maxDcLinkVoltage ??= converter?.GetMaxDcLinkVoltage();
            var pulseFrequency = converter?.GetSelectedPulseFrequency();
            var defaultVpm = axis.GetDefaultVPM();
            var defaultVpmValue = false;
            // The flag stays false when the voltage or the axis default VPM is missing.
            if (maxDcLinkVoltage.HasValue && defaultVpm != null)
            {
                // Example: 410 selects VPM410, 820 selects VPM820, and any other voltage such as
                // 600 leaves the flag false.
                if (Compare.Double.IsEqual(maxDcLinkVoltage.Value, 410d))
                {
                    defaultVpmValue = defaultVpm.VPM410;
                }
                else if (Compare.Double.IsEqual(maxDcLinkVoltage.Value, 820d))
                {
                    defaultVpmValue = defaultVpm.VPM820;
                }
            }

            // Default_VPM is always present in the propositions, even when false, unlike the two
            // entries below.
            propositionsForConfigContext.Add(ConfigContextList.Default_VPM, defaultVpmValue);

            // Lifted comparison: a null pulse frequency compares as false, so null, zero and
            // negative values are left out; 4 would be added as 4.
            if (pulseFrequency > 0)
            {
                propositionsForConfigContext.Add(ConfigContextList.PulseFrequency, pulseFrequency.Value);
            }

            // The braking resistor proposition exists only when the axis has a frequency
            // converter.
            if (converter != null)
            {
                propositionsForConfigContext.Add(ConfigContextList.CustomBrakingResistor, converter.IsCustomBrakingResistorSelected());
            }

            return (portfolioConfigContext, propositionsForConfigContext);
        }

        /// <summary>
        /// Motor module context holds just motor technology and certificates; none of the other
        /// portfolio settings are included.
        /// </summary>
        private Dictionary<string, object> CollectConfigContextValuesForMomo(IReadOnlyAxis axis)
        {
            return new Dictionary<string, object>
            {
                { ConfigContextList.MotorTechnology, this.ConfigContextMapper.GeneralInputsConfigContexts.MotorTechnology(axis.GetMotorTechnology()) },
                { ConfigContextList.Certificates, this.ConfigContextMapper.GeneralInputsConfigContexts.Certificates(axis.GetPortfolioSettings().GetProductCertificates()) },
            };
        }

        /// <summary>
        /// Splits a converter's stored articles into the primary product's order number and a list
        /// of optional parts with quantities.
        /// </summary>
        private (string? ProductsForConfigContext, List<IOrderNumberWithQuantity> OptionalPartOrderNumberWithQuantities) GetPreviousProductOrderNumbers(IReadOnlyBaseConverter converter)
        {
            var products = converter.GetArticles();
            // Takes the first primary product only; with none, the result is null and callers fall
            // back to the base type.
            var productsForConfigContext = products.FirstOrDefault(product => product.Type == ArticleType.PrimaryProduct)?.OrderNumber;
            var optionalPartOrderNumberWithQuantities = new List<IOrderNumberWithQuantity>();
            if (products.Any(product => product.Type == ArticleType.AdditionalProduct))
            {
                // optional parts with molded quantity ( just add the order number, no context available from old project files)
                foreach (var optionalPart in products.Where(product => product.Type == ArticleType.AdditionalProduct))
                {
                    // The first two constructor arguments are null; only order number and quantity
                    // of each additional product are kept.
                    optionalPartOrderNumberWithQuantities.Add(new OrderNumberWithQuantity(null, null, optionalPart.OrderNumber, optionalPart.Quantity));
                }
            }

            // The list is empty, never null, when there are no additional products.
            return (productsForConfigContext, optionalPartOrderNumberWithQuantities);
        }
    }
}
