/*
 * Describes a plugin device type for mechanical system data that offers two program modules and
 * has no graphic, thumbnail or electrical data provider. Permissions and display text are looked
 * up through the Resolver property each time they are requested, so Resolver must be set before
 * ProjectTreePermissions, GetShortText or GetText is called.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Cyravex.Plugin;
using Shared.Common.Infrastructure.Commons.InstanceProvider;
using Shared.Common.Infrastructure.Globalization;
using Shared.Load.DomainModel.MechanicalSystems;
using Desktop.Common.Infrastructure.Globalization;
using Shared.Base.GuidPool;

namespace Desktop.Load.PlugIn.Types
{
    public class MechanicalDataDeviceType : PluginDeviceType
    {
        public static readonly Guid SizerDeviceTypeId = Guids4Plugin.MechanicalSystemDeviceTypeId;
        private readonly PluginModule _deviceProprtiesWithContent;
        private readonly ProgramModule _configurationModule;
        private static MechanicalDataDeviceType _instance;

        /// <summary>
        /// Yields the properties module first and the configuration module second; with the
        /// parameterless constructor both fields stay null.
        /// </summary>
        public override IEnumerable<ProgramModule> ProgramModules
        {
            get
            {
                yield return _deviceProprtiesWithContent;
                yield return _configurationModule;
            }
        }

        public override IElectricalDataProvider ElectricalDataProvider(IServiceContainer services)
        {
            return null;
        }

        public override object Graphic => null;

        public override object Thumbnail => null;
        public INameService NameService { get; set; }
        public IInstanceProvider Resolver { get; set; }

        public static MechanicalDataDeviceType GetInstance()
        {
            // Builds the shared instance on first call with the parameterless constructor and
            // returns that same object afterwards.
            return _instance ?? (_instance = new MechanicalDataDeviceType());
        }

        /// <summary>
        /// Holds the same id as SizerDeviceTypeId.
        /// </summary>
        protected override Guid PluginDeviceTypeId { get; } = Guids4Plugin.MechanicalSystemDeviceTypeId;

        public MechanicalDataDeviceType()
        {
        }

        public MechanicalDataDeviceType(PluginModule deviceProprtiesWithContent, ProgramModule configurationModule)
        {
            _deviceProprtiesWithContent = deviceProprtiesWithContent;
            _configurationModule = configurationModule;
        }
        public override PluginDeviceFactory CreateDeviceFactory()
        {
            // Always throws, so devices of this type are never built through this factory.
            throw new NotImplementedException("SIZER device should not be created by TST directly!");
        }

        public override IDevicePermission ProjectTreePermissions(IReadOnlyDevice device)
        {
            // Builds a new permission object for each call from the device and a mechanical
            // systems loader taken from Resolver.
            return new LoadDevicePermission(device, Resolver.Resolve<IMechanicalSystemsLoader>());
        }

        public override string GetShortText(CultureInfo culture)
        {
            // Uses the same translation key as GetText, so both return the same string for a given
            // culture.
            return ((ISizerGlobalization)Resolver.Resolve<ISizerDesktopGlobalization>()).GetTranslatedText("ID_Mechanics", culture, true);
        }

        public override string GetText(CultureInfo culture)
        {
            return ((ISizerGlobalization)Resolver.Resolve<ISizerDesktopGlobalization>()).GetTranslatedText("ID_Mechanics", culture, true);
        }
    }
}
