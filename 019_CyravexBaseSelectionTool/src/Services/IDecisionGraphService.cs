using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Base.SelectionTool.Services
{
  /// <summary>
  /// Creates a decision graph for either a device family or a catalog item, shaped by the given
  /// filter settings.
  /// </summary>
  public interface IDecisionGraphService
  {
    IDecisionGraph CreateDecisionGraph(DeviceFamily deviceFamily, FilterSettings filterSettings);
    IDecisionGraph CreateDecisionGraph(ICatalogItem catalogItem, FilterSettings filterSettings);
  }
}
