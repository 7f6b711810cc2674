/*
 * Adapts a selection-tool Device to IDeviceWrapper. Article and accessory reads, and additions, go
 * through the device together with the solution graph given at construction. The extra slot count
 * is kept as a device property.
 */
using System.Collections.Generic;
using Cyravex.Graph;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;

namespace Cyravex.Talnedor.Product.DalrilinInfeedConfigurator.Model
{
  internal class DeviceWrapper : IDeviceWrapper
  {
    private readonly Device _device;
    private readonly ISolutionGraph _solutionGraph;

    public DeviceWrapper(Device device, ISolutionGraph solutionGraph)
    {
      _device = device;
      _solutionGraph = solutionGraph;
    }

    public IEnumerable<Article> Articles => _device.GetArticlesAll<Article>(_solutionGraph);

    public int ExtraneousSlots
    {
      // A property that is missing or not an int reads as 0.
      get => (_device.GetProperty("InfeedSystemExtraSlots") as int?) ?? 0;
      set => _device.SetProperty("InfeedSystemExtraSlots", value, true);
    }

    public string Id => _device.Id;

    public IEnumerable<Accessory> Accessories => _device.GetArticlesAll<Accessory>(_solutionGraph);

    public void Remove(Article articleToRemove)
    {
      // Removal is asked of the solution graph directly, whereas Add goes through the device.
      _solutionGraph.Remove(articleToRemove);
    }

    public void Add(Article article)
    {
      _device.Add(article, _solutionGraph);
    }
  }
}
