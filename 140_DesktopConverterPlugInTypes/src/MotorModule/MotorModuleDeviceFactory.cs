/*
 * Creates a motor-module device in a project group. CreateDevice gets a name from the name
 * service, then CreateDeviceStructure adds the device, its MotorModule container, the default
 * persisted properties and the default product filter. Default properties are written through a
 * ConverterPersistence built around the injected property persistence.
 */
using System;
using Desktop.Converter.PlugIn.Types.Common;
using Cyravex.Plugin;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.Persistence;
using Shared.Common.Infrastructure.Commons.SizerVersionHelper;
using Shared.Converter.Infrastructure;
using Shared.Converter.Infrastructure.Persistence;
using Shared.Converter.Infrastructure.PropertySetters;
using Shared.Converter.Infrastructure.Interfaces.ProjectNavigation;

namespace Desktop.Converter.PlugIn.Types.MotorModule;

public class MotorModuleDeviceFactory : BasePluginDeviceFactory
{
    private readonly INameService _nameService;
    private readonly IPropertyPersistence _propertyPersistence;

    public MotorModuleDeviceFactory(INameService nameService, IWriteVersionInfo versionWriter,
        IPropertyPersistence propertyPersistence)
        : base(nameService, versionWriter)
    {
        _nameService = nameService;
        _propertyPersistence = propertyPersistence;
    }

    public MotorModuleDeviceFactory(
        INameService nameService, 
        string productFilter,
        IWriteVersionInfo versionWriter,
        IPropertyPersistence propertyPersistence
        ) : this(
            nameService,
            versionWriter,
            propertyPersistence)
    { }

    /// <summary>
    /// Returns null when project is null, and also when the project creates no device. In that
    /// second case no container, defaults or filter are set up.
    /// </summary>
    internal override IDevice? CreateDeviceStructure(IGroup project, string name)
    {
        if (project is null)
        {
            return null;
        }

        var device = project.CreateDevice(MotorModuleDeviceType.SizerDeviceTypeId.ToString(), name);

        if (device is not null)
        {
            // Create Container
            var motorModuleContainer = device.CreateContainer("MotorModule");

            // Determine default values
            var propertyAccessor = new PersistenceAccessor();
            // The accessor is given the injected persistence before ConverterPersistence wraps it,
            // so the default setter writes into that persistence.
            propertyAccessor.Set(_propertyPersistence);

            var converterPersistence = new ConverterPersistence(propertyAccessor);
            // _versionWriter is the base class field passed in through the base constructor.
            // Defaults are applied to a SizerMotorModule that refers to the new device id.
            new MotorModuleDefaultPropertySetter(converterPersistence, _versionWriter)
                .SetDefaultProperties(new SizerMotorModule(device.Id));

            SetDefaultProductFilter(device);
        }

        return device;
    }

    public override IDevice? CreateDevice(IGroup project, string name)
    {
        // Throws instead of creating a device when no name service was injected.
        if (_nameService is null)
        {
            throw new InvalidOperationException("name service must be set!");
        }

        var nameCompilationArticle = _nameService.CreateName(project, name);

        return CreateDeviceStructure(project, nameCompilationArticle);
    }
}
