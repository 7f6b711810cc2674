/*
 * Appends brake and SMI 24 V draws as children of each motor module consumer, read from a
 * dictionary of axis consumptions keyed by consumer or axis id. It works on the previous result,
 * not the raw input, so an empty previous result gives an empty output. Other consumer types pass
 * through unchanged.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;

using Shared.Common.DomainServices.Commons.Pipeline;
using Shared.DCLink.DomainModel.DcLink24V;
using Shared.DCLink.DomainModel.Enums;

namespace Shared.DCLink.DomainServices.DcLink24V.ConsumerGroupPipes
{
    public sealed class ExtendWithMotorConsumptions : PipeBase<ImmutableArray<DcLink24VConsumer>, ImmutableArray<DcLink24VConsumer>>
    {
        private readonly IReadOnlyDictionary<string, AxisConsumption> _consumptions;

        public ExtendWithMotorConsumptions(IReadOnlyDictionary<string, AxisConsumption> motorConsumptions)
        {
            _consumptions = motorConsumptions;
        }

        protected override ImmutableArray<DcLink24VConsumer> HandleRequest(ImmutableArray<DcLink24VConsumer> input, ImmutableArray<DcLink24VConsumer> prevResult)
        {
            return prevResult.Select(ExtendItem)
                           .ToImmutableArray();
        }

        private DcLink24VConsumer ExtendItem(DcLink24VConsumer item)
        {
            if (item.TypeInfo.MainType != ArrangementItemType.MotorModule)
            {
                return item;
            }

            // With a connected axis, the consumer's own id is looked up under the master axis
            // name, then the connected axis id under its own name; without one, only the own id is
            // used, unlabelled.
            IEnumerable<DcLink24VConsumer> consumptions = item.ConnectedAxis is not null
                ? [.. GetConsumptions(item.Id, item.ConnectedAxis.MasterAxisName),
                   .. GetConsumptions(item.ConnectedAxis.Id, item.ConnectedAxis.Name)]
                : GetConsumptions(item.Id, null);

            // Existing children, such as the motor module entry, are kept and the new ones follow
            // them.
            return item with
            {
                Items = [.. item.Items, .. consumptions]
            };
        }

        private IEnumerable<DcLink24VConsumer> GetConsumptions(string itemId, string? axisName)
        {
            if (!_consumptions.TryGetValue(itemId, out var axisConsumptions))
            {
                yield break;
            }

            var hasAxisName = !string.IsNullOrEmpty(axisName);
            // A brake child needs a positive draw, while an SMI child is added whenever the axis
            // is flagged SMI, even at 0; axis name "Axis1" gives "Axis1 / Brake", and a null or
            // empty name just "Brake".
            if (axisConsumptions.BrakeConsumption.Value > 0)
            {
                var smartName = hasAxisName ? $"{axisName} / Brake" : "Brake";
                yield return new DcLink24VConsumer()
                {
                    Name = smartName,
                    OwnConsumption = axisConsumptions.BrakeConsumption.Value
                };
            }

            if (axisConsumptions.IsSmi)
            {
                var smartName = hasAxisName ? $"{axisName} / SMI" : "SMI";
                yield return new DcLink24VConsumer()
                {
                    Name = smartName,
                    OwnConsumption = axisConsumptions.SmiConsumption.Value
                };
            }
        }
    }
}
