using System;
using System.Collections.Generic;
using System.Globalization;
using Desktop.Common.Infrastructure.Globalization;
using Shared.Base.GuidPool;
using Shared.Common.Infrastructure.Commons.InstanceProvider;
using Shared.Common.Infrastructure.Globalization;
using Cyravex.Plugin;
using System.Linq;

namespace Desktop.Motor.PlugIn.Types.Alien
{
    /// <summary>
    /// Singleton device type under which third-party motors are registered; it supplies the icon,
    /// text, modules and tree permissions.
    /// </summary>
    public class AlienMotorDeviceType : PluginDeviceType
    {
        public const string DeviceTypeTextId = "ID_Motor";
        public const string DeviceTypeShortTextId = "ID_Motor";
        public static readonly Guid SizerDeviceTypeId = Guids4Plugin.AlienMotorDeviceTypeId;
        private static AlienMotorDeviceType _instance;

        /// <summary>
        /// The device properties (e.g. voltage, power etc.) and device label (the main graphic)
        /// </summary>
        private PluginModule _devicePropertiesWithContent;

        /// <summary>
        /// The device specific dimensioning dialog (combo box with device and drive train list and corresponding data)
        /// </summary>
        private PluginModule _dimensioningModule;

        /// <inheritdoc cref="DeviceType.GetInstance"/>
        public static AlienMotorDeviceType GetInstance()
        {
            // Lazy creation with no locking, so two threads calling this at the same time could
            // each create an instance.
            if (_instance == null)
            {
                _instance = new AlienMotorDeviceType();
            }
            return _instance;
        }

        /// <inheritdoc cref="PluginDeviceType.PluginDeviceTypeId"/>
        protected override Guid PluginDeviceTypeId { get; } = SizerDeviceTypeId;

        /// <summary>
        /// Prevents a default instance of the <see cref="AlienMotorDeviceType"/> class from being created.
        /// </summary>
        private AlienMotorDeviceType() { }

        /// <summary>
        /// Sets the modules of SIZER device type.
        /// </summary>
        /// <param name="devicePropertiesWithContent">The device properties with the inbuilt device content.</param>
        /// <param name="dimensioningModule">The dimensioning module.</param>
        public void SetModules(PluginModule devicePropertiesWithContent, PluginModule dimensioningModule)
        {
            // Must be called before ProgramModules is enumerated; until then both entries yield
            // null.
            this._devicePropertiesWithContent = devicePropertiesWithContent;
            this._dimensioningModule = dimensioningModule;
        }

        /// <inheritdoc cref="PluginDeviceType.CreateDeviceFactory"/>
        public override PluginDeviceFactory CreateDeviceFactory()
        {
            // Devices of this type are never created through the device factory, and calling this
            // always throws.
            throw new NotImplementedException("SIZER device should not be created by TST directly!");
        }

        /// <inheritdoc cref="PluginDeviceType.Graphic"/>
        public override object Graphic
        {
            get
            {
                // Resolver must be set before Graphic, Thumbnail or the text getters are read, or
                // they throw a NullReferenceException.
                var globalization = Resolver.Resolve<ISizerDesktopGlobalization>();
                return globalization.GetTranslatedPicture("ID_UnspecifiedMotor16x16");
            }
        }

        /// <inheritdoc cref="PluginDeviceType.Thumbnail"/>
        public override object Thumbnail
        {
            get
            {
                var globalization = Resolver.Resolve<ISizerDesktopGlobalization>();
                // Thumbnail reuses the same 16x16 picture as Graphic.
                return globalization.GetTranslatedPicture("ID_UnspecifiedMotor16x16");
            }
        }

        /// <inheritdoc cref="PluginDeviceType.ProgramModules"/>
        public override IEnumerable<ProgramModule> ProgramModules
        {
            get
            {
                yield return _devicePropertiesWithContent;
                yield return _dimensioningModule;
            }
        }

        /// <summary>
        /// Gets or sets the name service.
        /// </summary>
        /// <value>
        /// The name service.
        /// </value>
        public INameService NameService { get; set; }

        /// <summary>
        /// Gets or sets the resolver.
        /// </summary>
        /// <value>
        /// The resolver.
        /// </value>
        public IInstanceProvider Resolver { get; set; }

        /// <inheritdoc cref="PluginDeviceType.GetShortText"/>
        public override string GetShortText(CultureInfo culture)
        {
            var globalization = Resolver.Resolve<ISizerDesktopGlobalization>();
            // The culture argument is ignored; the text follows the globalization service's
            // current language. The short text and the long text use the same text id, so both
            // return the same string.
            return ((ISizerGlobalization)globalization).GetTranslatedText(DeviceTypeTextId, true);
        }

        /// <inheritdoc cref="PluginDeviceType.GetText"/>
        public override string GetText(CultureInfo culture)
        {
            var globalization = Resolver.Resolve<ISizerDesktopGlobalization>();
            return ((ISizerGlobalization)globalization).GetTranslatedText(DeviceTypeTextId, true);
        }

        /// <inheritdoc cref="ProjectTreePermissions"/>
        public override IDevicePermission ProjectTreePermissions(IReadOnlyDevice device)
        {
            return new AlienMotorDevicePermission(device);
        }

        /// <inheritdoc cref="ElectricalDataProvider"/>
        public override IElectricalDataProvider ElectricalDataProvider(IServiceContainer services)
        {
            // This device type provides no electrical data.
            return null;
        }
    }
}
