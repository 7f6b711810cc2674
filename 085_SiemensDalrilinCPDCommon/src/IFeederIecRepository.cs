/*
 * Creates IEC feeders in a load feeder group, reads them per graph or per group, saves one into a
 * writable IGraph, and deletes all of them.
 */
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common.Models;
using System.Collections.Generic;

namespace Siemens.Dalrilin.CPD.Common
{
    public interface IFeederIecRepository
    {
        IFeederIec CreateFeeder(IGroup loadFeederGroup, string name);

        void DeleteAllFeeders();

        IEnumerable<IFeederIec> GetFeeders(IReadOnlyGraph graph);

        IEnumerable<IFeederIec> GetFeeders(IReadOnlyGroup loadFeederGroup);

        void SaveFeeder(IFeederIec feeder, IGraph graph);
    }
}
