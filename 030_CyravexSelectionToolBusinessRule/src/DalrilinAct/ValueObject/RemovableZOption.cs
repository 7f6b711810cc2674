/*
 * Holds, for one device and its graph, the articles whose Z option RemoveMlfbZOptionAutoRule will
 * strip. The list starts empty, is filled during OnDeviceSelected and may stay empty.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.SelectionTool.Business.Rules.DalrilinAct.ValueObject;

/// <summary>
/// Value-Object, welches alle Artikel beinhaltet, die Zusatzfunktionen besitzen
/// </summary>
internal class RemovableZOption
{
  public ICollection<Article> ArticleWithZOption { get; } = new List<Article>();

  public RemovableZOption(Device device, ISolutionGraph graph)
  {
    Device = device;
    DeviceGraph = graph;
  }

  public Device Device { get; }
  public ISolutionGraph DeviceGraph { get; }
}
