/*
 * Creates a frequency converter device in a project group and fills it with its standard
 * containers and default properties. CreateDeviceStructure creates the device under the frequency
 * converter type id. It then adds the inverter, DC link and rectifier containers and wraps the
 * injected property persistence in a ConverterPersistence. A
 * FrequencyConverterDefaultPropertySetter uses that persistence to write the defaults, and the
 * base class applies the default product filter last.
 */
using System;
using Cyravex.Plugin;
using Desktop.Converter.PlugIn.Types.Common;
using Shared.Converter.Infrastructure.Interfaces.Persistence;
using Shared.Converter.Infrastructure.Interfaces.ProjectNavigation;
using Shared.Converter.Infrastructure.PropertySetters;
using Shared.Converter.Infrastructure.Persistence;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.Persistence;
using Shared.Common.Infrastructure.Commons.SizerVersionHelper;

namespace Desktop.Converter.PlugIn.Types.FrequencyConverter
{
    public class FrequencyConverterDeviceFactory : BasePluginDeviceFactory
    {
        /// <summary>
        /// Kept so each created device gets a new persistence accessor over the same store.
        /// </summary>
        private readonly IPropertyPersistence _propertyPersistence;
        private readonly IWriteVersionInfo _versionWriter;

        /// <summary>
        /// The two constructors differ only in whether a product filter string is forwarded to the
        /// base factory. The version writer goes both to the base and to the local field.
        /// </summary>
        public FrequencyConverterDeviceFactory(INameService nameService, IWriteVersionInfo versionWriter, IPropertyPersistence propertyPersistence) 
            : base(nameService, versionWriter)
        {
            _propertyPersistence = propertyPersistence;
            _versionWriter = versionWriter;
        }

        public FrequencyConverterDeviceFactory(INameService nameService, string productFilter, IWriteVersionInfo versionWriter, IPropertyPersistence propertyPersistence) : base(nameService, productFilter, versionWriter)
        {
            _propertyPersistence = propertyPersistence;
            _versionWriter = versionWriter;
        }

        internal override IDevice? CreateDeviceStructure(IGroup? project, string name)
        {
            // Without a project group there is nowhere to create the device, so null is returned
            // and nothing is written.
            if (project == null)
                return null;

            var device = project.CreateDevice(FrequencyConverterDeviceType.SizerDeviceTypeId.ToString(), name);

            // If the project refuses to create the device, the method returns null without adding
            // containers or properties.
            if (device != null)
            {
                var inverterContainer = device.CreateContainer(FrequencyConverterDeviceType.ContainerType_Inverter);
                var dcLinkContainer = device.CreateContainer(FrequencyConverterDeviceType.ContainerType_DCLink);
                var rectifierContainer = device.CreateContainer(FrequencyConverterDeviceType.ContainerType_Rectifier);

                // The persistence chain is built per call: an accessor set to the injected store,
                // wrapped by ConverterPersistence, which the default property setter consumes.
                var accessor = new PersistenceAccessor();
                accessor.Set(_propertyPersistence);

                var persistence = new ConverterPersistence(accessor);
                var propertySetter = new FrequencyConverterDefaultPropertySetter(persistence, _versionWriter);
                // Defaults are written through a SizerFrequencyConverter bound to the new device's
                // Id, after the containers exist.
                propertySetter.SetDefaultProperties(new SizerFrequencyConverter(device.Id));

                // The product filter is applied last, after the default properties are written.
                SetDefaultProductFilter(device);
            }
            return device;
        }
    }
}
