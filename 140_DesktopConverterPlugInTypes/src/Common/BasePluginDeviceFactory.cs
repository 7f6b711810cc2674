/*
 * Creates plugin devices in two steps: the name service first makes a unique type name for the
 * project, then the subclass's CreateDeviceStructure builds the device under that name. Subclasses
 * can call SetDefaultProductFilter on a new device to store its starting filter, built from the
 * product filter string given to the second constructor.
 */
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons.ProductFilter;
using Shared.Common.Infrastructure.Commons.SizerVersionHelper;

namespace Desktop.Converter.PlugIn.Types.Common;

public abstract class BasePluginDeviceFactory : PluginDeviceFactory
{
    private readonly INameService _nameService;
    protected readonly IWriteVersionInfo _versionWriter;
    protected readonly string? _productFilter;

    protected BasePluginDeviceFactory(INameService nameService, IWriteVersionInfo versionWriter)
    {
        _nameService = nameService;
        this._versionWriter = versionWriter;
    }

    protected BasePluginDeviceFactory(INameService nameService, string? productFilter, IWriteVersionInfo versionWriter) : this(nameService, versionWriter)
    {
        _productFilter = productFilter;
    }

    public override IDevice CreateDevice(IGroup project, string name)
    {
        // Neither constructor checks the name service, so a null one is first reported here, when
        // a device is created.
        if (_nameService == null)
        {
            throw new InvalidOperationException("name service must be set!");
        }

        // The returned name, not the caller's name, is passed on to CreateDeviceStructure.
        var uniqueTypeName = _nameService.CreateName(project, name);

        return CreateDeviceStructure(project, uniqueTypeName);
    }

    protected void SetDefaultProductFilter(IDevice device)
    {
        List<SelectionFilterCriteria> selectionFilterCriterias = new();
        List<RangeFilterCriteria> rangeFilterCriterias = new();
        List<PureTextFilterCriteria> pureTextFilterCriterias = new();
        // select only suitable products by default
        selectionFilterCriterias.Add(new SelectionFilterCriteria("ID_Suitability", new List<string>()
        {
            "ID_suitable",
        }));

        // A null or empty filter adds no series criterion, so only the suitability criterion is
        // stored; the range and text lists are always stored empty.
        if (!string.IsNullOrEmpty(_productFilter))
        {
            selectionFilterCriterias.Add(new SelectionFilterCriteria("ID_ProductSeries", new List<string>()
            {
                _productFilter!
            }));
        }
        FilterSerializationHelper.StoreFilters(device, selectionFilterCriterias, rangeFilterCriterias, pureTextFilterCriterias);
    }

    /// <summary>
    /// Receives the name already made unique by CreateDevice.
    /// </summary>
    internal abstract IDevice CreateDeviceStructure(IGroup project, string name);
}
