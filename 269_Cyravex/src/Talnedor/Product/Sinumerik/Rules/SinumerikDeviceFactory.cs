/*
 * Picks the ISinumerikDevice implementation for a device from its DeviceTypeId. Each
 * implementation gets the shared solution graph and a data provider created for that control type.
 * The 828D and One variants also receive the product service, and the One variant additionally
 * gets the static generic JSON loader.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Talnedor.Product.Sinumerik.Core.Data;
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;

namespace Cyravex.Talnedor.Product.Sinumerik.Rules;

internal class SinumerikDeviceFactory
{
    private readonly ISolutionGraph _graph;
    private readonly SinumerikDataProviderFactory _dataProviderFactory;
    private readonly IProductService _productService;

    public SinumerikDeviceFactory
    (
        ISolutionGraph solutionGraph,
        SinumerikDataProviderFactory dataProviderFactory,
        IProductService productService
    )
    {
        _graph = solutionGraph;
        _dataProviderFactory = dataProviderFactory;
        _productService = productService;
    }

    /// <summary>
    /// A new wrapper is built on every call. Any type id other than the three listed returns null,
    /// which callers must handle.
    /// </summary>
    public ISinumerikDevice? GetSinumerikDevice(Device device)
    {
        return device.DeviceTypeId switch
        {
            "Sinumerik828D" => new Sinumerik828DDevice(device, _graph, _dataProviderFactory.CreateSinumerik828DDataProvider(), _productService),
            "SinumerikOne" => new SinumerikOneDevice(device, _graph, _dataProviderFactory.CreateSinumerikOneDataProvider(), _productService, GenericJsonLoader.Static),
            "Sinumerik808DAdvanced" => new Sinumerik808DAdvancedDevice(device, _graph, _dataProviderFactory.CreateSinumerik808DataProvider()),
            _ => null
        };
    }
}
