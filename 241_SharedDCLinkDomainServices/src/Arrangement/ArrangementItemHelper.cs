/*
 * Turns item inputs into arrangement items and lays those items out as rows of a list. CreateItems
 * first drops any input that an already kept input names as its ConnectedId. It then lets the
 * factory expand each remaining input into zero or more items. ArrangeItems chooses one of three
 * layouts. If any item has a combi construction, it returns one row in a fixed type order. If
 * order data is given, it builds rows and columns from that data. Otherwise it returns one row
 * sorted by type and power.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.DCLink.DomainModel.Arrangement;
using Shared.DCLink.DomainModel.Enums;
using Shared.DCLink.DomainServices.Helpers;


namespace Shared.DCLink.DomainServices.Arrangement
{
    public static class ArrangementItemHelper
    {
        public static ArrangementItem[] CreateItems(IEnumerable<ArrangementItemInput> itemInputs, IArrangementItemFactory itemFactory, DataForDcLink dataForDcLink)
        {
            // The factory may return several items per input; OfType also discards null entries,
            // so only real items reach the array.
            return itemInputs
                .FilterOutDuplicateConnectedItems()
                .SelectMany(i => itemFactory.CreateArrangementItem(i, dataForDcLink))
                .OfType<ArrangementItem>()
                .ToArray();
        }

        /// <summary>
        /// The check only looks at inputs kept earlier, so input order matters: A (ConnectedId = B)
        /// followed by B keeps only A, while B followed by A keeps both.
        /// </summary>
        private static List<ArrangementItemInput> FilterOutDuplicateConnectedItems(this IEnumerable<ArrangementItemInput> itemInputs)
        {
            var filteredItemInputs = new List<ArrangementItemInput>();
            foreach (var input in itemInputs)
            {
                if (!filteredItemInputs.Any(x => x.ConnectedId == input.Id))
                {
                    filteredItemInputs.Add(input);
                }
            }

            return filteredItemInputs;
        }

        public static IReadOnlyList<IReadOnlyList<ArrangementItem>> ArrangeItems(IEnumerable<ArrangementItem> items, IEnumerable<ArrangementOrderData> orderInfo)
        {
            // A combi item anywhere wins over any order data, and the order data is then ignored.
            if (items.Any(x => x.TypeInfo.TypeOfConstruction.IsCombi()))
            {
                return ArrangeItemsForCombi(items);
            }

            // Null or empty order data falls back to the default order, which also keeps
            // ArrangeItemsInCustomOrder from calling Max on an empty sequence.
            return orderInfo != null && orderInfo.Any() ? ArrangeItemsInCustomOrder(items, orderInfo) : ArrangeItemsInDefaultOrder(items);
        }

        private static List<IReadOnlyList<ArrangementItem>> ArrangeItemsForCombi(IEnumerable<ArrangementItem> items)
        {
            // Sorting descending on a bool puts true first, so braking modules lead, then line
            // modules, then higher CombiSlotType, then higher power, where missing power counts as
            // 0.
            var orderedItems = items.OrderByDescending(d => d.TypeInfo.MainType == ArrangementItemType.BrakingModule)
                                    .ThenByDescending(d => d.TypeInfo.MainType == ArrangementItemType.LineModule)
                                    .ThenByDescending(d => d.TypeInfo.MainType == ArrangementItemType.LineModule)
                                    .ThenByDescending(d => d.CombiSlotType)
                                    .ThenByDescending(d => d.ElectricalData.Power ?? 0);
            var result = new List<IReadOnlyList<ArrangementItem>>() { orderedItems.ToArray() };
            return result;
        }

        /// <summary>
        /// In the final ThenBy, only motor modules use CreationTime. All other types get
        /// DateTime.MinValue, so only motor modules of equal power are ordered oldest first.
        /// </summary>
        private static List<IReadOnlyList<ArrangementItem>> ArrangeItemsInDefaultOrder(IEnumerable<ArrangementItem> items)
        {
            // First BraVoN, then APFCFrontEnd, than InFeed, the DCLinkPowerSupply and at the end 
            // the DCLinkPowerConsumer. If there are more DCLink consumers they are ordered by
            // their power. Drives are ordered, same as DCLinkPowerConsumer.
            var orderedItems = items.OrderByDescending(d => d.TypeInfo.MainType == ArrangementItemType.BrakingModule)
                                    .ThenByDescending(d => d.TypeInfo.MainType == ArrangementItemType.LineModule)
                                    .ThenByDescending(d => d.TypeInfo.MainType == ArrangementItemType.LineModule)
                                    .ThenByDescending(d => d.TypeInfo.MainType == ArrangementItemType.LineModule)
                                    .ThenByDescending(d => d.TypeInfo.MainType == ArrangementItemType.LineModule)
                                    .ThenByDescending(d => d.TypeInfo.MainType == ArrangementItemType.MotorModule)
                                    .ThenByDescending(d => d.TypeInfo.MainType == ArrangementItemType.MotorModule)
                                    .ThenByDescending(d => d.ElectricalData.Power ?? 0)
                                    .ThenBy(d => d.TypeInfo.MainType == ArrangementItemType.MotorModule ? d.CreationTime : DateTime.MinValue);

            var result = new List<IReadOnlyList<ArrangementItem>> { orderedItems.ToArray() };
            return result;
        }

        private static List<IReadOnlyList<ArrangementItem>> ArrangeItemsInCustomOrder(IEnumerable<ArrangementItem> items, IEnumerable<ArrangementOrderData> orderInfo)
        {
            // Rows run from 0 to the highest Row in the order data. For example, entries only in
            // rows 0 and 2 still visit row 1, which is then dropped as empty.
            var maxRow = orderInfo.Max(x => x.Row) + 1;
            var result = new List<IReadOnlyList<ArrangementItem>>(maxRow);
            for (int i = 0; i < maxRow; i++)
            {
                // With no entry for a row, the row gets no columns.
                var maxColumn = orderInfo.Where(x => x.Row == i).Select(x => x.Column).DefaultIfEmpty(-1).Max() + 1;
                var row = new List<ArrangementItem>(maxColumn);
                var activeInfeedOrBraVonPresent = false;
                var dcLinkSupplyOrConsumerPresent = false;
                for (int j = 0; j < maxColumn; j++)
                {
                    // At cell (0,0), every braking module and then every line module is put at the
                    // front of row 0, whatever the order data says.
                    if (i == 0 && j == 0)
                    {
                        var activeInfeedOrBraVonItems = items.Where(x => x.TypeInfo.MainType == ArrangementItemType.BrakingModule).ToList();
                        var dcLinkSupplyOrConsumerItems = items.Where(x =>
                            x.TypeInfo.MainType == ArrangementItemType.LineModule).ToList();
                        if (activeInfeedOrBraVonItems.Count != 0)
                        {
                            row.AddRange(activeInfeedOrBraVonItems);
                            activeInfeedOrBraVonPresent = true;
                        }

                        if (dcLinkSupplyOrConsumerItems.Count != 0)
                        {
                            row.AddRange(dcLinkSupplyOrConsumerItems);
                            dcLinkSupplyOrConsumerPresent = true;
                        }
                    }

                    var info = orderInfo.FirstOrDefault(x => x.Column == j && x.Row == i);
                    // When those groups were put at the front and the matching leading cells of
                    // row 0 have no order entry, those cells are skipped instead of being looked
                    // up.
                    if (i == 0 && info == null && ((j == 0 && (dcLinkSupplyOrConsumerPresent || activeInfeedOrBraVonPresent)) || (j == 1 && dcLinkSupplyOrConsumerPresent && activeInfeedOrBraVonPresent)))
                        continue;// This item has to be TBCs connected to the ActiveInfeed or BraVon

                    // An entry matches an item by Id, by ConnectedId, or by
                    // BrakingModuleOrderNumber equal to its Id, and the first match wins. An entry
                    // that matches nothing adds no item, so later items in the row move left.
                    var itemToBeAdded = info == null ? null : items.FirstOrDefault(d => d.Id == info?.Id || d.Id == info?.ConnectedId || d.BrakingModuleOrderNumber == info?.Id);
                    if (itemToBeAdded != null)
                    {
                        row.Add(itemToBeAdded);
                    }
                }
                // Empty rows are left out, so a row's index in the result can be lower than its
                // Row value in the order data.
                if (row.Count > 0)
                {
                    result.Add(row);
                }
            }

            return result;
        }
    }
}
