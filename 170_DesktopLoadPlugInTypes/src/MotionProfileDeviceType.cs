/*
 * Describes the motion-profile device type for the plugin layer. It supplies translated display
 * text, builds project-tree permissions from a mechanical systems loader fetched through Resolver,
 * and exposes the three program modules handed to its constructor. Resolver must be assigned
 * before the text or permission methods run. The shared instance from GetInstance is built without
 * modules.
 */
using Desktop.Common.Infrastructure.Globalization;
using Cyravex.Plugin;
using Shared.Common.Infrastructure.Commons.InstanceProvider;
using Shared.Load.DomainModel.MechanicalSystems;
using System;

namespace Desktop.Load.PlugIn.Types
{
    public class MotionProfileDeviceType : PluginDeviceType
    {
        /// <summary>
        /// Holds the same id that PluginDeviceTypeId returns.
        /// </summary>
        public static readonly Guid SizerDeviceTypeId = Shared.Base.GuidPool.Guids4Plugin.MotionProfileDeviceTypeId;

        private readonly PluginModule _devicePropertiesWithContent;
        private readonly ProgramModule _configurationModule;
        private readonly ProgramModule _brakingRequirementsModule;

        /// <summary>
        /// Created on the first GetInstance call through the parameterless constructor, so its
        /// three module fields stay null.
        /// </summary>
        private static MotionProfileDeviceType _instance;

        public MotionProfileDeviceType(
          PluginModule devicePropertiesWithContent,
          ProgramModule configurationModule,
          ProgramModule brakingRequirementsModule)
        {
            _devicePropertiesWithContent = devicePropertiesWithContent;
            _configurationModule = configurationModule;
            _brakingRequirementsModule = brakingRequirementsModule;
        }

        public MotionProfileDeviceType()
        {
        }

        public static MotionProfileDeviceType GetInstance()
        {
            // Assigns only while the field is null; later calls return that same object.
            return _instance ?? (_instance = new MotionProfileDeviceType());
        }

        public override PluginDeviceFactory CreateDeviceFactory()
        {
            // This type provides no device factory, so every call throws.
            throw new NotImplementedException("SIZER device should not be created by TST directly!");
        }

        public override IDevicePermission ProjectTreePermissions(IReadOnlyDevice device)
        {
            // Resolved on each call rather than cached.
            var mechanicalSystemsLoader = Resolver.Resolve<IMechanicalSystemsLoader>();

            return new LoadDevicePermission(device, mechanicalSystemsLoader);
        }

        public override string GetShortText(System.Globalization.CultureInfo culture)
        {
            // Short and full text share one translation key, so both return the same string.
            return Resolver.Resolve<ISizerDesktopGlobalization>().GetTranslatedText("ID_LoadSelector_MotionProfile", culture, true);
        }

        public override string GetText(System.Globalization.CultureInfo culture)
        {
            return Resolver.Resolve<ISizerDesktopGlobalization>().GetTranslatedText("ID_LoadSelector_MotionProfile", culture, true);
        }

        public override IElectricalDataProvider ElectricalDataProvider(IServiceContainer services)
        {
            // No electrical data is provided for this type.
            return null;
        }

        public override object Graphic
        {
            get { return null; }
        }

        public override object Thumbnail
        {
            get { return null; }
        }

        protected override Guid PluginDeviceTypeId
        {
            get { return Shared.Base.GuidPool.Guids4Plugin.MotionProfileDeviceTypeId; }
        }

        public override System.Collections.Generic.IEnumerable<ProgramModule> ProgramModules
        {
            get
            {
                // Yields the modules in constructor order; all three are null on the GetInstance
                // object.
                yield return _devicePropertiesWithContent;
                yield return _configurationModule;
                yield return _brakingRequirementsModule;
            }
        }

        public INameService NameService { get; set; }
        /// <summary>
        /// Read by the text and permission methods; a null value there makes them fail.
        /// </summary>
        public IInstanceProvider Resolver { get; set; }
    }
}
