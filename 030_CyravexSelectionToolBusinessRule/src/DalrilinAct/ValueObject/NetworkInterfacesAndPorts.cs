/*
 * Carries the interface-group articles that lacked network interfaces, together with their device
 * and device graph, from NetworkInterfacesAndPortsAutoRule's OnDeviceSelected to its Then.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.SelectionTool.Business.Rules.DalrilinAct.ValueObject;


internal class NetworkInterfacesAndPorts
{
  public NetworkInterfacesAndPorts(IEnumerable<Article> articles, Device device, ISolutionGraph deviceGraph)
  {
    Articles = articles;
    Device = device;
    DeviceGraph = deviceGraph;
  }

  public IEnumerable<Article> Articles { get; }
  public Device Device { get; }
  public ISolutionGraph DeviceGraph { get; }
}
