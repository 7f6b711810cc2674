/*
 * Describes a plug-in device type for a load characteristic, used through one shared instance
 * returned by GetInstance. Callers set Resolver and pass its two program modules to SetModules.
 * ProgramModules then lists those modules, while permissions and display text come from services
 * resolved through Resolver on each call. Graphic, Thumbnail and ElectricalDataProvider all return
 * null.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Cyravex.Plugin;
using Shared.Base.GuidPool;
using Shared.Common.Infrastructure.Commons.InstanceProvider;
using Shared.Common.Infrastructure.Globalization;
using Shared.Load.DomainModel.MechanicalSystems;
using Desktop.Common.Infrastructure.Globalization;

namespace Desktop.Load.PlugIn.Types{

    public class LoadCharacteristicDeviceType : PluginDeviceType
    {
        /// <summary>
        /// Created on the first GetInstance call; every later call returns this same object.
        /// </summary>
        private static LoadCharacteristicDeviceType _Instance;
        private ProgramModule _configurationModule;
        private PluginModule _devicePropertiesWithContent;

        public static readonly Guid SizerDeviceTypeId = Guids4Plugin.LoadCharacteristicDeviceTypeId;

        public IInstanceProvider Resolver { get; set; }
        public INameService NameService { get; set; }

        public override object Graphic => null;

        /// <summary>
        /// Yields the device-properties module before the configuration module; until SetModules
        /// runs, both yielded values are null.
        /// </summary>
        public override IEnumerable<ProgramModule> ProgramModules
        {
            get
            {
                yield return _devicePropertiesWithContent;
                yield return _configurationModule;
            }
        }

        public static LoadCharacteristicDeviceType GetInstance()
        {
            return _Instance ?? (_Instance = new LoadCharacteristicDeviceType());
        }

        /// <summary>
        /// Resolver must be set before this runs, because each call resolves a mechanical systems
        /// loader from it to build a new permission object.
        /// </summary>
        public override IDevicePermission ProjectTreePermissions(IReadOnlyDevice device)
        {
            return new LoadDevicePermission(device, Resolver.Resolve<IMechanicalSystemsLoader>());
        }

        public override object Thumbnail => null;

        protected override Guid PluginDeviceTypeId => Guids4Plugin.LoadCharacteristicDeviceTypeId;

        public override PluginDeviceFactory CreateDeviceFactory()
        {
            throw new NotImplementedException("SIZER device should not be created by TST directly!");
        }

        public void SetModules(ProgramModule configurationModule, PluginModule devicePropertiesWithContent)
        {
            _configurationModule = configurationModule;
            _devicePropertiesWithContent = devicePropertiesWithContent;
        }

        public override IElectricalDataProvider ElectricalDataProvider(IServiceContainer services)
        {
            return null;
        }

        /// <summary>
        /// Short and long text use the same translation key with identical arguments, so they
        /// always return the same string.
        /// </summary>
        public override string GetShortText(CultureInfo culture)
        {
            return ((ISizerGlobalization)Resolver.Resolve<ISizerDesktopGlobalization>()).GetTranslatedText("ID_LoadCharacteristic", culture, true);
        }

        public override string GetText(CultureInfo culture)
        {
            return ((ISizerGlobalization)Resolver.Resolve<ISizerDesktopGlobalization>()).GetTranslatedText("ID_LoadCharacteristic", culture, true);
        }
    }
}
