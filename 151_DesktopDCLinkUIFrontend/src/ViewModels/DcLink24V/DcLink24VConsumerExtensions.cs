/*
 * Converts a 24 V consumer tree into node view models recursively. A consumer with child items
 * becomes a group node whose children are converted the same way, and a consumer without children
 * becomes a plain node. Both node kinds carry the consumption, wrapped with the electrical power
 * consumption unit group.
 */
using System;
using System.Linq;
using Desktop.Common.Infrastructure.Commons.NumericValue;
using Desktop.Common.UI.DataTypes.TreeNodes;
using Shared.DCLink.DomainModel.DcLink24V;
using Shared.DCLink.DomainModel.Enums;
using Siemens.Sizer.UnitHandling;
using Siemens.Sizer.UnitHandling.Ids;

namespace Desktop.DCLink.UI.Frontend.ViewModels.DcLink24V;

public static class DcLink24VConsumerExtensions
{
    public static NodeViewModel ToNodeViewModel(this DcLink24VConsumer consumer)
    {
        ArgumentNullException.ThrowIfNull(consumer);

        var numeric = new NumericOutputValue(consumer.Consumption, UnitGroupId.ElectricalPowerConsumption);

        if (consumer.Items.Length > 0)
        {
            var child = consumer.Items.Select(ToNodeViewModel).ToArray();

            // Groups start expanded unless the consumer's main type is Unknown.
            return new GroupNode24VViewModel
            {
                Name = consumer.Name,
                Consumption = numeric,
                Children = child,
                IsExpanded = consumer.TypeInfo.MainType != ArrangementItemType.Unknown,
            };
        }

        return new Node24VViewModel {Name = consumer.Name, Consumption = numeric};
    }
}
