/*
 * Describes the frequency converter device type to the plugin host: its type id, container names,
 * text ids, icons, program modules, electrical data provider and project-tree permissions. There
 * is one shared instance, obtained through GetInstance. Its module fields, Resolver and
 * NameService are set from outside after construction. Resolver must be set before Graphic,
 * Thumbnail, GetText or GetShortText are read, because each of them resolves the globalization
 * service through it.
 */
using System;
using System.Globalization;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.PlugIn.Types;
using Cyravex.Plugin;
using Shared.Base.GuidPool;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.InstanceProvider;

namespace Desktop.Converter.PlugIn.Types.FrequencyConverter
{
    public class FrequencyConverterDeviceType : PluginDeviceType
    {
        /// <summary>
        /// This id is also used by the factory and the change observer to create and recognise
        /// devices of this type.
        /// </summary>
        public static readonly Guid SizerDeviceTypeId = Guids4Plugin.FrequencyConverterDeviceTypeId;

        /// <summary>
        /// Container type names created on every new device by FrequencyConverterDeviceFactory.
        /// </summary>
        public const string ContainerType_Inverter = "Inverter";
        public const string ContainerType_DCLink = "DCLink";
        public const string ContainerType_Rectifier = "Rectifier";

        public const string DeviceTypeTextId = "ID_FrequencyConverter";
        public const string DeviceTypeShortTextId = "ID_FrequencyConverter";
        /// <summary>
        /// Filled lazily by GetInstance. The private constructor keeps other code from creating
        /// further instances.
        /// </summary>
        private static FrequencyConverterDeviceType? _Instance;
        private PluginModule? _configurationModule;
        private PluginModule? _devicePropertiesWithContent;
        private PluginModule? _dimensioningModule;
        private PluginModule? _frequencyConverterAuxiliaryCurrentConsumptionModule;

        public static FrequencyConverterDeviceType GetInstance()
        {
            if (_Instance == null)
            {
                _Instance = new FrequencyConverterDeviceType();
            }

            return _Instance;
        }

        protected override Guid PluginDeviceTypeId { get; } = SizerDeviceTypeId;

        private FrequencyConverterDeviceType()
        {
        }

        /// <summary>
        /// Must run before ProgramModules or GetProgramModules is enumerated. Until then the fields
        /// are null and the iterators yield null entries.
        /// </summary>
        public void SetModules(DeviceModuleBase configurationModule,
                               PluginModule devicePropertiesWithContent,
                               PluginModule dimensioningModule,
                               PluginModule frequencyConverterAuxiliaryCurrentConsumptionModule)
        {
            _devicePropertiesWithContent = devicePropertiesWithContent;
            _configurationModule = configurationModule;
            _dimensioningModule = dimensioningModule;
            _frequencyConverterAuxiliaryCurrentConsumptionModule = frequencyConverterAuxiliaryCurrentConsumptionModule;
        }

        /// <summary>
        /// Always throws, so the host cannot obtain a factory for this type through this member.
        /// </summary>
        public override PluginDeviceFactory CreateDeviceFactory()
        {
            throw new NotImplementedException("SIZER device should not be created by TST directly!");
        }

        /// <summary>
        /// Graphic and Thumbnail return the same 16x16 picture, resolved with the invariant culture
        /// so it does not vary by UI language.
        /// </summary>
        public override object Graphic => Resolver.Resolve<ISizerDesktopGlobalization>().GetTranslatedPicture("ID_UnspecifiedFrequencyConverter16x16", CultureInfo.InvariantCulture);


        public override object Thumbnail => Resolver.Resolve<ISizerDesktopGlobalization>().GetTranslatedPicture("ID_UnspecifiedFrequencyConverter16x16", CultureInfo.InvariantCulture);

        /// <summary>
        /// Yields device properties, dimensioning and configuration in that order. The auxiliary
        /// current module is left out here and offered only through GetProgramModules.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<ProgramModule> ProgramModules
        {
            get
            {
                yield return _devicePropertiesWithContent;
                yield return _dimensioningModule;
                yield return _configurationModule;
            }
        }
        
        public INameService? NameService { get; set; }

        public IInstanceProvider? Resolver { get; set; }

        /// <summary>
        /// Passes Resolver even when it is null. The provider then returns null for every
        /// consumption query.
        /// </summary>
        public override IElectricalDataProvider ElectricalDataProvider(IServiceContainer services)
        {
            return new FrequencyConverterElectricalDataProvider(Resolver);
        }

        /// <summary>
        /// Yields the auxiliary current consumption module only under the 24 V DC configurator. Any
        /// other parent gets an empty sequence.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<ProgramModule> GetProgramModules(ProgramModule parent)
        {
            if (parent == ProgramModule.Dc24VoltConfigurator)
            {
                yield return _frequencyConverterAuxiliaryCurrentConsumptionModule;
            }
        }

        /// <summary>
        /// Property to access permissions on this Plugin's <see cref="IDevice">device type</see>.
        /// </summary>
        public override IDevicePermission ProjectTreePermissions(IReadOnlyDevice device)
        {
            return new FreqConvDevicePermission(device);
        }

        /// <summary>
        /// Short and long text resolve the same text id, so both show the same translated name.
        /// </summary>
        public override string GetShortText(CultureInfo culture)
        {
            return Resolver.Resolve<ISizerDesktopGlobalization>().GetTranslatedText("ID_FrequencyConverter", culture, true);
        }

        public override string GetText(CultureInfo culture)
        {
            return Resolver.Resolve<ISizerDesktopGlobalization>().GetTranslatedText("ID_FrequencyConverter", culture, true);
        }
    }
}
