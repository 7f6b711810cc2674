/*
 * Creates line module devices in a project. CreateDevice gets the device name from the name
 * service and then calls CreateDeviceStructure, which adds the device, its "LineModule" container
 * and default settings. The defaults cover the current sizer version, the inherited product
 * filter, a combination filter and two dimensioning values.
 */
using System;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.Converter.PlugIn.Types.Common;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.ProductFilter;
using Shared.Common.Infrastructure.Commons.ProjectNavigation;
using Shared.Common.Infrastructure.Commons.SizerVersionHelper;
using System.Collections.Generic;

// ReSharper disable IdentifierTypo
namespace Desktop.Converter.PlugIn.Types.LineModule;

public class LineModuleDeviceFactory : BasePluginDeviceFactory
{
    /// <summary>
    /// Kept here as well as passed to the base, so that CreateDevice can check it for null before
    /// naming the device.
    /// </summary>
    private readonly INameService? _nameService;

    public LineModuleDeviceFactory(INameService? nameService, IWriteVersionInfo versionWriter) : base(nameService,
        versionWriter)
    {
        _nameService = nameService;
    }

    public LineModuleDeviceFactory(INameService? nameService, string productFilter, IWriteVersionInfo versionWriter)
        : this(nameService, versionWriter)
    {
    }

    internal override IDevice? CreateDeviceStructure(IGroup? project, string name)
    {
        // Returns null when no project is given or when the project does not create the device;
        // the defaults are written only to a device that was created.
        if (project == null)
        {
            return null;
        }

        var lmDevice = project.CreateDevice(LineModuleDeviceType.SizerDeviceTypeId.ToString(), name);
        if (lmDevice != null)
        {
            var lmContainer = lmDevice.CreateContainer("LineModule");
            SetDefaultProperties(lmDevice);
            SetDefaultProductFilter(lmDevice);
            SetDefaultCombiFilter(lmDevice);
            SetDefaultDimSpecs(lmDevice);
        }

        return lmDevice;
    }

    private void SetDefaultCombiFilter(IDevice device)
    {
        var selectionCri = new List<SelectionFilterCriteria>();
        // The range and pure-text lists stay empty, so only selection criteria are stored.
        var rangeCri = new List<RangeFilterCriteria>();
        var pureTextCri = new List<PureTextFilterCriteria>();

        var suitability = new List<string>();
        // The suitability criterion is always stored; a product series criterion is added only
        // when the inherited _productFilter is non-empty.
        suitability.Add("ID_suitable");
        selectionCri.Add(new SelectionFilterCriteria("ID_Suitability",suitability));
        if (!string.IsNullOrEmpty(_productFilter))
        {
            selectionCri.Add(new SelectionFilterCriteria("ID_ProductSeries", new List<string>() { _productFilter }));
        }

        FilterSerializationHelper.StoreFilters(device, selectionCri, rangeCri, pureTextCri, "CombiFilterSettings");
    }

    public override IDevice CreateDevice(IGroup? project, string name)
    {
        // Without a name service the device cannot be named, so the call fails before anything is
        // created.
        if (_nameService == null)
        {
            throw new InvalidOperationException("name service must be set!");
        }

        string deviceName = _nameService.CreateName(project, name);

        return CreateDeviceStructure(project, deviceName);
    }

    private void SetDefaultProperties(IDevice lmDevice)
    {
        // Records the current sizer version against the new device's Id.
        _versionWriter.SetCurrentSizerVersion(new SizerDevice(lmDevice.Id));
    }

    private void SetDefaultDimSpecs(IPropertyContainer container)
    {
        // Defaults are two transformer windings and one parallel connection, stored as integers on
        // the device.
        SerializationHelperCommons.StoreInt(container, "NumberOfTransformerWinding", 2);
        SerializationHelperCommons.StoreInt(container , "NumberOfParallelConnenctions", 1);
    }
}
