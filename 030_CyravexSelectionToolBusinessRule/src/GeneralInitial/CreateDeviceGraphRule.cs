/*
 * When collects the Device facts visible to this rule and stores them as the first WhenResults
 * entry; Then reads that entry, builds a subgraph of each device's outgoing edges from the global
 * ISolutionGraph in parallel, and inserts every subgraph as a new fact. When returns false if no
 * device is found.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Collections.Concurrent;
using Cyravex.Rule;
using System.Linq;
using System.Threading.Tasks;

namespace Cyravex.SelectionTool.Business.Rules.GeneralInitial
{
  public class CreateDeviceGraphRule : global::Cyravex.Rule.Rule
  {
    public override void Then()
    {
      var graph = FactLocator.ResolveGlobal<ISolutionGraph>();

      if (graph == null) return;

      // Relies on When having placed the device collection at index 0; a missing global graph or
      // any other object ends the rule without inserting facts.
      if (!(WhenResults[0].Object is IEnumerable<Device> devices)) return;


      // Filled from Parallel.ForEach worker threads, so subgraph order need not match device
      // order.
      var collection = new ConcurrentList<ISolutionGraph>();

      Parallel.ForEach(devices, device =>
      {
        var subgraphFromOutgoingEdges = graph.CreateSubGraphFromOutgoingEdges(device);

        collection.Add(subgraphFromOutgoingEdges);
      });

      // Facts are inserted one by one on the calling thread, after every subgraph is built.
      foreach (var subgraph in collection)
      {
        FactLocator.Insert(subgraph, this);
      }
    }
    public override bool When()
    {
      if (!base.When()) return false;

      var devices = FactLocator.Resolve<Device>(this);

      if (!devices.Any())
        return false;

      WhenResults.Add(new RuleConstraint
      {
        Object = devices,
        Rule = this
      });

      return true;
    }
  }
}
