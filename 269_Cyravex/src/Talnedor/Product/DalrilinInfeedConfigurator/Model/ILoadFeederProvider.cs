/*
 * Supplies the load feeders that the infeed model works with, as one sequence.
 */
using Cyravex.Talnedor.Product.DalrilinInfeedConfigurator.Model.LoadFeeders;
using System.Collections.Generic;

namespace Cyravex.Talnedor.Product.DalrilinInfeedConfigurator.Model;
internal interface ILoadFeederProvider
{
    IEnumerable<ILoadFeeder> GetAllLoadFeeders();
}
