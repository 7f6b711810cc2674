/*
 * Combines the IEC and UL main-circuit environments behind one interface. Queries ask both
 * environments and join the results with IEC entries first, and feeder creation picks one
 * environment by the kind of load feeder group. IEC results pass through OfType, so only entries
 * that implement the shared Cpd interfaces remain, while UL results are joined as they are.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.Product.MainCircuit
{
    public class CpdMainCircuitEnvironments : ICpdMainCircuitEnvironments
    {
        private readonly IReadOnlyGraph m_Graph;

        public ICpdMainCircuitEnvironmentIec Iec { get; }
        public ICpdMainCircuitEnvironmentUl Ul { get; }

        public CpdMainCircuitEnvironments(ICpdMainCircuitEnvironmentIec iec, ICpdMainCircuitEnvironmentUl ul, IReadOnlyGraph graph)
        {
            Iec = iec;
            Ul = ul;
            m_Graph = graph;
        }

        public IEnumerable<ICpdFeeder> GetFeeders(IReadOnlyGroup loadFeederGroup)
        {
            return Iec.GetFeeders(loadFeederGroup).OfType<ICpdFeeder>().Concat(Ul.GetFeeders(loadFeederGroup));
        }

        public IEnumerable<ICpdFeeder> GetFeeders(IReadOnlyGraph graph)
        {
            return Iec.GetFeeders(graph).OfType<ICpdFeeder>().Concat(Ul.GetFeeders(graph));
        }

        public ICpdFeeder GetFeeder(string loadFeederGroupId)
        {
            // Looks the id up in the graph given at construction, and an id the graph does not
            // resolve gives null rather than an exception.
            var loadFeederGroup = m_Graph.GetGroup(loadFeederGroupId);
            if (loadFeederGroup is null)
            {
                return null;
            }

            // Returns the first feeder of the group, an IEC one if there is one, or null when
            // neither environment has a feeder.
            return GetFeeders(loadFeederGroup).FirstOrDefault();
        }
        
        public IEnumerable<ICpdElectricalLoad> GetElectricalLoads(IReadOnlyGroup group)
        {
            return Iec.GetElectricalLoads(group).OfType<ICpdElectricalLoad>().Concat(Ul.GetElectricalLoads(group));
        }

        public IEnumerable<ICpdElectricalLoad> GetElectricalLoads(IReadOnlyGraph graph)
        {
            return Iec.GetElectricalLoads(graph).OfType<ICpdElectricalLoad>().Concat(Ul.GetElectricalLoads(graph));
        }

        public IEnumerable<ICpdInfeed> GetInfeeds(IReadOnlyGroup group)
        {
            return Iec.GetInfeeds(group).OfType<ICpdInfeed>().Concat(Ul.GetInfeeds(group));
        }
        
        public ICpdFeeder CreateFeeder(IGroup loadFeederGroup, string name)
        {
            // The IEC test runs first, so a group that passes both tests goes to the IEC
            // environment, and a group that passes neither ends in InvalidOperationException.
            if (IEC.IsLoadFeederIecGroup(loadFeederGroup))
            {
                return Iec.CreateFeeder(loadFeederGroup, name);
            }
            if (UL.IsLoadFeederUlGroup(loadFeederGroup))
            {
                return Ul.CreateFeeder(loadFeederGroup, name);
            }
            throw new System.InvalidOperationException("loadfeeder group was not IEC or UL loadfeederGroup");
        }
    }
}
