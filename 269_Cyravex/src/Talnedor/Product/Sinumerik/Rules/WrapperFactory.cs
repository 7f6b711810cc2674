// Wraps the Sinumerik devices of a solution graph for the rules (missing from the first commit), like the other
// product families' wrapper factories.
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.MotionControl.Data;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.MotionControl.Data;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.MotionControl.Data;

namespace Cyravex.Talnedor.Product.Sinumerik.Rules;

/// <summary>
/// Each call builds new wrappers over the graph's devices of one device type.
/// </summary>
internal class WrapperFactory
{
    private readonly ISolutionGraph _graph;
    private readonly IProductService _productService;

    public WrapperFactory(ISolutionGraph graph, IProductService productService)
    {
        _graph = graph;
        _productService = productService;
    }

    public IEnumerable<Sinumerik808DAdvancedDevice> Sinumerik808DAdvancedDevices(ISinumerik808DataProvider dataProvider) =>
        Devices("Sinumerik808DAdvanced").Select(d => new Sinumerik808DAdvancedDevice(d, _graph, dataProvider));

    public IEnumerable<Sinumerik828DDevice> Sinumerik828DDevices(ISinumerik828DDataProvider dataProvider) =>
        Devices("Sinumerik828D").Select(d => new Sinumerik828DDevice(d, _graph, dataProvider, _productService));

    public IEnumerable<SinumerikOneDevice> SinumerikOneDevices(ISinumerikOneDataProvider dataProvider) =>
        Devices("SinumerikOne").Select(d => new SinumerikOneDevice(d, _graph, dataProvider, _productService, GenericJsonLoader.Static));

    private IEnumerable<Device> Devices(string deviceTypeId) =>
        _graph.GetDevices().Where(d => d.DeviceTypeId == deviceTypeId);
}
