/*
 * Gives each run of consumers between group border items a shared group id, dropping the borders
 * and clearance items from the output.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;

using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.Pipeline;
using Shared.DCLink.DomainModel.DcLink24V;
using Shared.DCLink.DomainModel.Enums;

namespace Shared.DCLink.DomainServices.DcLink24V.ConsumerGroupPipes
{
    public sealed class GenerateConsumerGroupsIds : PipeBase<ImmutableArray<DcLink24VConsumer>, ImmutableArray<DcLink24VConsumer>>
    {
        protected override ImmutableArray<DcLink24VConsumer> HandleRequest(ImmutableArray<DcLink24VConsumer> input, ImmutableArray<DcLink24VConsumer> prevResult)
        {
            // The previous result is used when it has entries, otherwise the raw input.
            if (prevResult.Length > 0)
            {
                input = prevResult;
            }
            var result = new List<DcLink24VConsumer>(input.Length);
            var groupId = GenerateGroupId();
            foreach (var item in input)
            {
                // A border starts a new id for what follows: for A, border, B, C, A gets one id
                // and B and C share another; ids are random GUIDs, so they differ on every run.
                if (item.IsGroupBorder())
                {
                    groupId = GenerateGroupId();
                    continue;
                }

                var currentType = item.TypeInfo.SubType;
                // Only the Clearance value of ClearanceType is skipped; other subtypes keep their
                // place.
                if(currentType is ClearanceType && (ClearanceType)currentType is ClearanceType.Clearance)
                {
                    continue;
                }

                result.Add(item with
                {
                    ConsumerGroupId = groupId
                });
            }

            return result.ToArray().ToImmutableArray();
        }

        private static string GenerateGroupId()
        {
            return Guid.NewGuid().ToString();
        }
    }
}
