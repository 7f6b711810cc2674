/*
 * Describes the accessories device type to the plugin host: its three program modules, thumbnail,
 * localized texts, project tree permissions and identity. One id string feeds both the Guid in
 * PluginDeviceTypeId and the static IsAccessoriesDeviceType check, so the two agree. The public
 * constructor receives the modules. A private parameterless constructor backs the shared
 * ReferenceInstance, whose module fields stay null.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Cyravex.Plugin;
using Cyravex.Plugin.DeviceCreation;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Product.Objects.Accessories.Modules;

namespace Siemens.Dalrilin.CPD.Product.Objects.Accessories
{
    public class AccessoriesDeviceType : CpdDeviceType
    {
        private readonly AccessoriesDevicePropertiesModuleBase m_DevicePropertiesModule;
        private readonly AccessoriesConfigureModuleBase m_AccessoriesConfigureModule;
        private readonly AccessoriesArticleOverviewModuleBase m_AccessoriesArticleOverviewModule;

        /// <summary>
        /// Yields the properties module, then the configure module, then the article overview
        /// module, lazily on each enumeration.
        /// </summary>
        public override IEnumerable<ProgramModule> ProgramModules
        {
            get
            {
                yield return m_DevicePropertiesModule;
                yield return m_AccessoriesConfigureModule;
                yield return m_AccessoriesArticleOverviewModule;
            }
        }

        /// <summary>
        /// This instance initializer reads the static Id, so Id must already be set whenever any
        /// instance is constructed.
        /// </summary>
        protected override Guid PluginDeviceTypeId { get; } = new Guid(Id);

        public AccessoriesDeviceType(
            AccessoriesDevicePropertiesModuleBase devicePropertiesModule,
            AccessoriesConfigureModuleBase accessoriesConfigureModule,
            AccessoriesArticleOverviewModuleBase accessoriesArticleOverviewModule)
        {
            m_DevicePropertiesModule = devicePropertiesModule;
            m_AccessoriesConfigureModule = accessoriesConfigureModule;
            m_AccessoriesArticleOverviewModule = accessoriesArticleOverviewModule;
        }

        // Reference Constructor
        private AccessoriesDeviceType()
        {
        }

        public override object Thumbnail =>
            ImageHelper.GetGraphic("Images/Accessories.png", typeof(AccessoriesDeviceType));

        /// <summary>
        /// Always selects the configure module.
        /// </summary>
        public override IModuleSelectionStrategy SelectionStrategy => 
            ModuleSelectionStrategies.Constant(m_AccessoriesConfigureModule);

        /// <summary>
        /// GetShortText and GetText use the same text key, so both return the same string for a
        /// culture.
        /// </summary>
        public override string GetShortText(CultureInfo culture) =>
            TextProvider.GetText("Cpd_Accessories", culture);

        public override string GetText(CultureInfo culture) => 
            TextProvider.GetText("Cpd_Accessories", culture);

        /// <summary>
        /// Returns the permissions for the project tree.
        /// </summary>
        /// <param name="device">The project device.</param>
        /// <returns>An individual permission object, specifying what should be shown or not.</returns>
        public override IDevicePermission ProjectTreePermissions(IReadOnlyDevice device) =>
            new AccessoriesDevicePermission();

        public override string GetDeviceName() => "CPD_Zubehör";

        public static bool IsAccessoriesDeviceType(IReadOnlyDevice? device)
        {
            if (device == null)
            {
                return false;
            }

            // The comparison ignores case, so upper- and lower-case spellings of the same GUID
            // both match.
            return device.DeviceType.DeviceTypeId.Equals(Id, StringComparison.InvariantCultureIgnoreCase);
        }

        public static string Id { get; } = "8449E079-DFF2-4DFE-B6FE-0E24E6BD6C30";

        /// <summary>
        /// Static initializers run in declaration order, so this must stay below Id. If it were
        /// moved above Id, new Guid would receive null and type initialization would fail.
        /// </summary>
        public static AccessoriesDeviceType ReferenceInstance { get; } =
            new AccessoriesDeviceType();
    }
}
