using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Cyravex.Plugin;
using Shared.Base.GuidPool;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.InstanceProvider;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Common.PlugIn;
using Shared.Common.PlugIn.Persistence;
using Desktop.Common.Infrastructure.Globalization;
using Siemens.Sizer.Significance;
using Shared.Common.Infrastructure.Commons.DriveCliq;

namespace Desktop.Motor.PlugIn.Types
{
    /// <summary>
    /// Singleton device type for rotary motors; its modules are set later through SetModules.
    /// </summary>
    public class RotaryMotorDeviceType : PluginDeviceType
    {
        /// <summary>
        /// The guid of the device type. Could only be get from string identification,
        /// identification via text is obsolete.
        /// </summary>
        public static readonly Guid SizerDeviceTypeId = Guids4Plugin.RotaryMotorDeviceTypeId;

        /// <summary>
        /// Text identification of device type.
        /// </summary>
        public const string DeviceTypeTextId = "ID_Motor";

        /// <summary>
        /// Short text in selection box
        /// </summary>
        public const string DeviceTypeShortTextId = "ID_Motor";

        #region Singelton

        /// <summary>
        /// Instance of singleton.
        /// </summary>
        private static RotaryMotorDeviceType _instance;


        /// <summary>
        /// Modules of device type
        /// </summary>
        private PluginModule _configurationModule;
        private PluginModule _devicePropertiesWithContent;
        private PluginModule _dimensioningModule;




        /// <summary>
        /// Gets the Singelton instance.
        /// </summary>
        /// <returns>The instance of the device type.</returns>
        public static RotaryMotorDeviceType GetInstance()
        {
            // The lazy creation is not locked, so concurrent first calls can create two instances.
            return _instance ?? (_instance = new RotaryMotorDeviceType());
        }

        protected override Guid PluginDeviceTypeId { get; } = SizerDeviceTypeId;
        #endregion

        /// <summary>
        /// Private constructor for singleton
        /// </summary>
        private RotaryMotorDeviceType()
        {
        }

        /// <summary>
        /// Need to add some modules afterwards, as this are special sizer modules, 
        /// and this type is registered in the loading at the beginning.
        /// </summary>
        public void SetModules(PluginModule configurationModule, PluginModule devicePropertiesWithContent,
            PluginModule dimensioningModule)
        {
            // Until this runs, ProgramModules returns null entries.
            _devicePropertiesWithContent = devicePropertiesWithContent;
            _configurationModule = configurationModule;
            _dimensioningModule = dimensioningModule;
        }



        public override PluginDeviceFactory CreateDeviceFactory()
        {
            // Motor devices are created by the sizer itself, so the factory always throws.
            throw new NotImplementedException("SIZER device should not be created by TST directly!");
        }


        public override object Graphic => Resolver.Resolve<ISizerDesktopGlobalization>().GetTranslatedPicture("ID_UnspecifiedMotor16x16");
        public override object Thumbnail => Resolver.Resolve<ISizerDesktopGlobalization>().GetTranslatedPicture("ID_UnspecifiedMotor16x16");


        public override IEnumerable<ProgramModule> ProgramModules
        {
            get
            {
                // The modules are yielded in this order: device properties, dimensioning,
                // configuration.
                yield return _devicePropertiesWithContent;
                yield return _dimensioningModule;
                yield return _configurationModule;
            }
        }


        public INameService NameService { get; set; }

        /// <summary>
        /// Gets or sets the resolver.
        /// </summary>
        public IInstanceProvider Resolver { get; set; }


        /// <summary>
        /// The culture argument is ignored; the text follows the globalization service's current
        /// language.
        /// </summary>
        public override string GetShortText(CultureInfo culture)
        {
            return Resolver.Resolve<ISizerDesktopGlobalization>().GetTranslatedText("ID_Motor");
        }

        public override string GetText(CultureInfo culture)
        {
            var text = Resolver.Resolve<ISizerDesktopGlobalization>().GetTranslatedText("ID_Motor");
            return text;
        }

        /// <summary>
        /// This method describes the behavior of copy and paste for device added in TST plugin project
        /// </summary>
        /// <param name="device">Copied device</param>
        /// <returns>Obj instance of IDevicePermission and provides the functionality for copy paste operation</returns>
        public override IDevicePermission ProjectTreePermissions(IReadOnlyDevice device)
        {
            // A new permission object is created for each copied device, and paste checks run
            // against that device.
            return new MotorDevicePermission(device);
        }

        public override IElectricalDataProvider ElectricalDataProvider(IServiceContainer services)
        {
            // No electrical data is provided for this device type.
            return null;
        }
    }
}
