/*
 * UL counterpart of the IEC feeder repository, with the same create, per-graph and per-group
 * reads, save into a writable IGraph, and delete-all operations.
 */
using Cyravex.Plugin;
using System.Collections.Generic;

namespace Siemens.Dalrilin.CPD.Common
{
    public interface IFeederUlRepository
    {
        IFeederUl CreateFeeder(IGroup loadFeederGroup, string name);

        IEnumerable<IFeederUl> GetFeeders(IReadOnlyGraph graph);

        IEnumerable<IFeederUl> GetFeeders(IReadOnlyGroup loadFeederGroup);

        void SaveFeeder(IFeederUl feeder, IGraph graph);

        void DeleteAllFeeders();
    }
}
