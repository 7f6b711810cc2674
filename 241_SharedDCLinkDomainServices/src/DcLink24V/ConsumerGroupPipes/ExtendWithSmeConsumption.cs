/*
 * Appends sensor module consumers as children of the consumers they attach to, with each one's 24
 * V draw from the cable database. One query per run fetches all distinct non-empty order numbers,
 * and consumers are then matched from the resulting dictionary. It reads the previous result, not
 * the raw input.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;

using Shared.Cable.DomainServices.Interfaces.Database;
using Shared.Common.DomainModel.Commons.DcLink24V;
using Shared.Common.DomainServices.Commons.Pipeline;
using Shared.DCLink.DomainModel.DcLink24V;

namespace Shared.DCLink.DomainServices.DcLink24V.ConsumerGroupPipes
{
    public sealed class ExtendWithSmeConsumption : PipeBase<ImmutableArray<DcLink24VConsumer>, ImmutableArray<DcLink24VConsumer>>
    {
        private readonly ImmutableArray<SmeForDcLink24V> _smes;
        private readonly IDBAdapterForCables _dbForCables;

        public ExtendWithSmeConsumption(IDBAdapterForCables dbForCables, ImmutableArray<SmeForDcLink24V> smes)
        {
            _smes = smes;
            _dbForCables = dbForCables;
        }

        protected override ImmutableArray<DcLink24VConsumer> HandleRequest(ImmutableArray<DcLink24VConsumer> input, ImmutableArray<DcLink24VConsumer> prevResult)
        {
            var consumptions = GetConsumptions();
            return prevResult.Select(x => GetSmeWithConsumption(x, consumptions))
                           .ToImmutableArray();
        }

        private IReadOnlyDictionary<string, double> GetConsumptions()
        {
            var orderNumbers = _smes.Where(x => !string.IsNullOrEmpty(x.OrderNumber))
                .Select(x => x.OrderNumber)
                .ToHashSet();
            // Null entries are dropped and only the first record per order number is kept, so
            // duplicates cannot make ToDictionary throw; a missing capacity counts as 0.
            return _dbForCables.GetSensorModulesFromOrderNumber(orderNumbers)
                .Where(x => x is not null)
                .DistinctBy(x => x.OrderNumber)
                .ToDictionary(x => x.OrderNumber, x => x.CurrentCarryionCapacity ?? 0);
        }

        private DcLink24VConsumer GetSmeWithConsumption(DcLink24VConsumer item, IReadOnlyDictionary<string, double> consumptions)
        {
            // A sensor module matches when its endpoint device is the consumer itself or its
            // connected axis, so one consumer can collect modules from both.
            var smes = _smes.Where(x => x.EndpointDeviceId == item.Id || x.EndpointDeviceId == item.ConnectedAxis?.Id)
                           .ToArray();
            if (smes.Length == 0)
                return item;

            // Modules without an order number, or whose number the query did not return, are still
            // listed, with a draw of 0.
            var consumers = smes.Select(x => new DcLink24VConsumer()
            {
                Name = x.Name,
                OwnConsumption = x.OrderNumber is null ? 0 : consumptions.GetValueOrDefault(x.OrderNumber, 0)
            });
            return item with
            {
                Items = [.. item.Items, .. consumers]
            };
        }
    }
}
